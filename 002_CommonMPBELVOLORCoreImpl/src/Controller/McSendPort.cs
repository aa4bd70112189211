/*
 * The sending end of a connection. It holds the transmission data shared with the receive side and
 * can save a snapshot of it, which Remember later copies back.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// 送信ポート：要素の接続の送信側の端（伝送データを持つ）
    /// </summary>
    public class McSendPort : McPort
    {
        /// <summary>ポートID</summary>
        protected HySID m_csID;
        /// <summary>ポートを持つ要素</summary>
        protected McElement m_csElement;
        /// <summary>伝送データ</summary>
        protected McTranInfo m_csTranInfo;
        /// <summary>記憶した伝送データ</summary>
        protected McTranInfo m_csMemoryTranInfo;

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
        /// <summary>ポートを持つ要素を取得する</summary>
        public McElement GetElement()
        {
            return m_csElement;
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
        /// <summary>伝送データを記憶する</summary>
        public void Memorize()
        {
            // Transmission data must already be set, since Clone is called on it; the snapshot is
            // a separate object.
            m_csMemoryTranInfo = m_csTranInfo.Clone();
        }
        /// <summary>記憶した伝送データに戻す</summary>
        public void Remember()
        {
            // Does nothing if Memorize has never been called.
            if (m_csMemoryTranInfo != null)
            {
                // Values are copied into the existing object and the reference is not replaced, so
                // receive ports sharing that object also see the restored values.
                m_csTranInfo.CopyInfo(m_csMemoryTranInfo);
            }
        }
    }
}
