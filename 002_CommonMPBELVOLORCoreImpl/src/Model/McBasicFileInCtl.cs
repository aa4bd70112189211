/*
 * Base for file input models. It accepts any receive connections, and its calculation step does
 * nothing and returns 0.
 */
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// ファイル入力モデルの基底クラス：受信はせず、DataFusion でレコードを自ら送信する
    /// </summary>
    public abstract class McBasicFileInCtl : McBasicIOCtlModelBase
    {
        /// <summary>受信接続は調べない</summary>
        protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData)
        {
            // Every receive connection set is accepted, including an empty one.
            return true;
        }
        /// <summary>計算はしない</summary>
        protected override long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            return 0;
        }
    }
}
