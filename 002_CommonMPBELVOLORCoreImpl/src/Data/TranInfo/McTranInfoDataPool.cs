/*
 * Keeps a static, process-wide pool of reusable McTranInfo objects for each data kind, keyed by
 * the kind's name string. RegisterDataType stores a prototype and pre-fills the pool with clones
 * of it. GetNewData hands out objects from the front and clones a new batch when the pool runs
 * dry, while TrashData puts returned objects at the back. Registrations and pooled objects are
 * never removed, and all three methods share the static m_ListWork and m_NodeWork fields as
 * scratch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data.TranInfo
{
	/// <summary>
	/// 物質情報データプール
	/// </summary>
	public static class McTranInfoDataPool
	{
		///静的データのためメモリリークに注意
		private static Hashtable m_csDataListTable = new Hashtable();
		private static Hashtable m_csDataTypeTable = new Hashtable();
		private static Hashtable m_csDataIncrementNum = new Hashtable();
		private static LinkedList<McTranInfo> m_ListWork = null;
		private static LinkedListNode<McTranInfo> m_NodeWork = null;

		/// <summary>
		/// 格子タイプ新規登録
		/// </summary>
        /// <param name="csDataKind">データ種別</param>
        /// <param name="csData">新規     格子情報</param>
        public static void RegisterDataType(HySObjectKind csDataKind, McTranInfo csData)
		{
		    // Uses a default batch size of 16 clones.
		    RegisterDataType(csDataKind,
		                     csData,
		                     16);
		}

		/// <summary>
        /// 格子タイプ新規登録
		/// </summary>
        /// <param name="csDataKind">データ種別</param>
        /// <param name="csData">新規     格子情報</param>
        /// <param name="lIncrementNum">インクリメント値</param>
        public static void RegisterDataType(HySObjectKind csDataKind, 
		                                    McTranInfo csData,
		                                    long lIncrementNum)
		{
			String csKey = csDataKind.GetString().ToString();
		    // A kind that is already registered is left as it is, and the new prototype and batch
		    // size are ignored.
		    if(m_csDataListTable[csKey] == null)
		    {
		        m_csDataTypeTable.Add(csKey, csData);
		        m_ListWork = new LinkedList<McTranInfo>();
		        m_csDataListTable.Add(csKey,m_ListWork);
		        m_csDataIncrementNum.Add(csKey, lIncrementNum);
		        for(long i=0; i<lIncrementNum; i++)
		        {
		            // Each pre-filled entry is a separate Clone of the prototype, not the
		            // prototype itself.
		            m_ListWork.AddFirst(csData.Clone());
		        }
		    }
		}

        /// <summary>
        /// 格子情報の取得
        /// </summary>
        /// <param name="csDataKind">  データ種別</param>
        /// <returns>格子情報・インクリメントに失敗したらnullを返す</returns>
        public static McTranInfo GetNewData(HySObjectKind csDataKind)
        {
            McTranInfo csTranInfo = null;
			String csKey = csDataKind.GetString().ToString();
			m_ListWork = (LinkedList<McTranInfo>)m_csDataListTable[csKey];
            // An unregistered kind returns null.
            if(m_ListWork != null)
            {
                m_NodeWork = m_ListWork.First;
                if(m_NodeWork != null)
                {
                    csTranInfo = m_NodeWork.Value;
                    m_ListWork.RemoveFirst();
                }
                else
                {
					// When the pool is empty, one clone goes to the caller and lIncrementNum more
					// are added. With the default of 16, the pool holds 16 after the call.
					McTranInfo csType = (McTranInfo)m_csDataTypeTable[csKey];
                    if(csType != null)
                    {
                        long lIncrementNum = (long)m_csDataIncrementNum[csKey];
                        csTranInfo = csType.Clone();
                        for(long i=0; i<lIncrementNum; i++)
                        {
                            m_ListWork.AddFirst(csType.Clone());
                        }
                    }
                }
            }
			return csTranInfo;
        }

        /// <summary>
        /// 格子情報の回収
        /// </summary>
        /// <param name="csDataKind">  データ種別</param>
        /// <param name="csData">回収される格子情報</param>
        public static void TrashData(HySObjectKind csDataKind, McTranInfo csData)
		{
			String csKey = csDataKind.GetString().ToString();
			m_ListWork = (LinkedList<McTranInfo>)m_csDataListTable[csKey];
			// The kind must already be registered. Returned objects go to the back and are handed
			// out again only after the objects ahead of them.
			m_ListWork.AddLast(csData);
		}
	}
}
