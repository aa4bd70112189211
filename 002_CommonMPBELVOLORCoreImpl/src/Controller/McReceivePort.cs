/*
 * The receiving end of a connection. It keeps its ID, its owning element, the transmission data
 * shared with the sending end, and that send port as its partner.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// 受信ポート：要素の接続の受信側の端（伝送データと相手の送信ポートを持つ）
    /// </summary>
    public class McReceivePort : McPort
    {
        /// <summary>ポートID</summary>
        protected HySID m_csID;
        /// <summary>ポートを持つ要素</summary>
        protected McElement m_csElement;
        /// <summary>伝送データ</summary>
        protected McTranInfo m_csTranInfo;
        /// <summary>相手の送信ポート</summary>
        protected McSendPort m_csPartnerPort;

        /// <summary>ポートIDを設定する</summary>
        public void SetID(HySID csID)
        {
            m_csID = csID;
        }
        /// <summary>ポートIDが等しいか</summary>
        public bool Equal(HySIdentifier csID)
        {
            // Returns false while the ID is still unset.
            return m_csID != null && m_csID.Equals(csID);
        }
        /// <summary>ポートを持つ要素を設定する</summary>
        public void SetElement(McElement csElement)
        {
            m_csElement = csElement;
        }
        /// <summary>伝送データを設定する</summary>
        public void SetTranInfo(McTranInfo csTranInfo)
        {
            m_csTranInfo = csTranInfo;
        }
        /// <summary>伝送データを取得する</summary>
        public McTranInfo GetTranInfo()
        {
            return m_csTranInfo;
        }
        /// <summary>相手の送信ポートを設定する</summary>
        public void SetPartnerPort(McSendPort csPort)
        {
            m_csPartnerPort = csPort;
        }
        /// <summary>相手の送信ポートを取得する（未接続は null）</summary>
        public McSendPort GetPartnerPort()
        {
            // Null until a McConnection has been built with this port.
            return m_csPartnerPort;
        }
    }
}
