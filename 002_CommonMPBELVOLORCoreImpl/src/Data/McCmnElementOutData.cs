/*
 * Save data for one element: its ID, its number, its calculation call count, and lists of
 * transmission data stored under text keys.
 */
using System;
using System.Collections;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// 要素の保存データ：要素ID、キー毎の伝送データ一覧、要素番号、計算呼び出し数
    /// </summary>
    [Serializable]
    public class McCmnElementOutData : HySDataRoot
    {
        /// <summary>要素ID</summary>
        protected HySID m_csID;
        /// <summary>キー毎の伝送データ一覧</summary>
        protected Hashtable m_csTranInfoData = new Hashtable();
        /// <summary>要素番号</summary>
        protected ulong m_lElmNo;
        /// <summary>計算呼び出し数</summary>
        protected long m_lCalculateCallNum;

        /// <summary>要素IDを設定する</summary>
        public void SetID(HySID csID)
        {
            m_csID = csID;
        }
        /// <summary>要素IDを取得する</summary>
        public HySID GetID()
        {
            return m_csID;
        }
        /// <summary>伝送データ一覧を設定する</summary>
        public void SetTranInfoData(HySString csKey, HySDataLinkedList csList)
        {
            // Setting a key that is already present replaces its list.
            m_csTranInfoData[csKey.ToString()] = csList;
        }
        /// <summary>伝送データ一覧を取得する</summary>
        public HySDataLinkedList GetTranInfoData(HySString csKey)
        {
            // A key never set gives null, because the Hashtable indexer returns null for a missing
            // key.
            return (HySDataLinkedList)m_csTranInfoData[csKey.ToString()];
        }
        /// <summary>要素番号を設定する</summary>
        public void SetElmNo(ulong lElmNo)
        {
            // The element number is unsigned, while the call count is a signed long.
            m_lElmNo = lElmNo;
        }
        /// <summary>要素番号を取得する</summary>
        public ulong GetElmNo()
        {
            return m_lElmNo;
        }
        /// <summary>計算呼び出し数を設定する</summary>
        public void SetCalculateCallNum(long lNum)
        {
            m_lCalculateCallNum = lNum;
        }
        /// <summary>計算呼び出し数を取得する</summary>
        public long GetCalculateCallNum()
        {
            return m_lCalculateCallNum;
        }
    }
}
