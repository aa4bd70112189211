/*
 * Base for file output models. It accepts any send connections, and its calculation step does
 * nothing and returns 0.
 */
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// ファイル出力モデルの基底クラス：送信はせず、DataFusion で受信データを書き出す
    /// </summary>
    public abstract class McBasicFileOutCtl : McBasicIOCtlModelBase
    {
        /// <summary>送信接続は調べない</summary>
        protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
        {
            // Every send connection set is accepted, including an empty one.
            return true;
        }
        /// <summary>計算はしない</summary>
        protected override long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            return 0;
        }
    }
}
