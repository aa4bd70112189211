using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// 入出力制御モデルの基底クラス：受信した伝送データと送信データを持つ
    /// </summary>
    public abstract class McBasicIOCtlModelBase : McStateCalModelBase
    {
        /// <summary>送信データ（送信ポート順）</summary>
        public McSendCellDataIF[] m_OutputCellData;
        /// <summary>受信した伝送データ（受信ポート順）</summary>
        protected McTranInfo[] m_csInputData;
    }
}
