using CommonMP.BELVOLOR.Interface.Model;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// 入出力制御モデルの基底クラス（送信データ m_OutputCellData と受信した伝送データ m_csInputData を使う）
    /// </summary>
    public abstract class McBasicIOCtlModelBase : McStateCalModelBase
    {
    }
}
