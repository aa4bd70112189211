/*
 * Describes one connection in the structure information: the connection ID, the upstream and
 * downstream element IDs and port IDs, and the model information of the data it carries. The
 * constructor sets all of these and no method changes them. The getters return the stored
 * references. Element IDs and port IDs come back in pairs through ref parameters, upstream first.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data.StructInfo
{
    /// <summary>
    /// 構造情報の接続：上流要素とポート、下流要素とポート、伝送データのモデル情報
    /// </summary>
    [Serializable]
    public class McStructConnection : HySDataRoot
    {
        /// <summary>接続ID</summary>
        protected HySID m_csID;
        /// <summary>上流要素ID</summary>
        protected HySID m_csUpperElementID;
        /// <summary>上流要素のポートID</summary>
        protected HySID m_csUpperPortID;
        /// <summary>下流要素ID</summary>
        protected HySID m_csLowerElementID;
        /// <summary>下流要素のポートID</summary>
        protected HySID m_csLowerPortID;
        /// <summary>伝送データのモデル情報</summary>
        protected McModelInfo m_csTranInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McStructConnection(HySID csID, HySID csUpperElementID, HySID csUpperPortID, HySID csLowerElementID, HySID csLowerPortID, McModelInfo csTranInfo)
        {
            // The arguments are stored as given, with no null check; GetConnectionName later
            // dereferences m_csID.
            m_csID = csID;
            m_csUpperElementID = csUpperElementID;
            m_csUpperPortID = csUpperPortID;
            m_csLowerElementID = csLowerElementID;
            m_csLowerPortID = csLowerPortID;
            m_csTranInfo = csTranInfo;
        }
        /// <summary>接続IDを取得する</summary>
        public HySIdentifier GetID()
        {
            return m_csID;
        }
        /// <summary>接続名称を取得する（接続ID）</summary>
        public HySString GetConnectionName()
        {
            // The name is the connection ID's own text; no separate name is stored.
            return m_csID.GetString();
        }
        /// <summary>上流・下流の要素IDを取得する</summary>
        public void GetConnectionElement(ref HySIdentifier csUpperElementID, ref HySIdentifier csLowerElementID)
        {
            // Both ref outputs are overwritten whatever the caller passed in, and the HySID fields
            // are handed out through the HySIdentifier type.
            csUpperElementID = m_csUpperElementID;
            csLowerElementID = m_csLowerElementID;
        }
        /// <summary>上流・下流のポートIDを取得する</summary>
        public void GetConnectionPort(ref HySIdentifier csUpperPortID, ref HySIdentifier csLowerPortID)
        {
            // Same pairing as the element IDs: upstream port first, downstream port second.
            csUpperPortID = m_csUpperPortID;
            csLowerPortID = m_csLowerPortID;
        }
        /// <summary>伝送データのモデル情報を取得する</summary>
        public McModelInfo GetTranInfo()
        {
            return m_csTranInfo;
        }
    }
}
