/*
 * Adapts McStateCalModelBase's cell-array hooks to shorter overloads that take no input or output
 * counts and no cell arrays. Each override below forwards to its short counterpart and drops
 * lInputDataNum, lOutputDataNum and the cell arrays, so a subclass overrides only the short forms.
 * Every default here succeeds without doing work, returning true, 0 or an empty
 * McCmnElementOutData. The class also carries the McOutModelCtlIF interface.
 */
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// 出力制御モデルの基底クラス：受信した伝送データ m_csInputData を直接読む出力モデル（グループの最後に計算される）。
    /// モデルの処理は引数の無い形で受ける。
    /// </summary>
    public abstract class McIOCtlModlBase : McStateCalModelBase, McOutModelCtlIF
    {
        /// <summary>初回計算前の初期化</summary>
        protected virtual bool Initialize(ref McPropertyInfoRoot csInitialData)
        {
            return true;
        }
        /// <summary>受信接続の妥当性を調べる</summary>
        protected virtual bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf)
        {
            return true;
        }
        /// <summary>送信接続の妥当性を調べる</summary>
        protected virtual bool SendConnectionCheck(ref McStructErrorInfo csErrorInf)
        {
            return true;
        }
        /// <summary>計算結果の送信</summary>
        protected virtual long DataFusion()
        {
            // Default result is 0, and the DataFusion overload with output cell arrays returns
            // whatever this one returns.
            return 0;
        }
        /// <summary>モデルプロパティを格納する</summary>
        public virtual bool SetProperty(McModelPropertyIF csPropertyInfo)
        {
            return true;
        }
        /// <summary>計算途中のプロパティを格納する</summary>
        public virtual bool SetOnlineProperty(McPropertyInfoRoot csPropertyInfo)
        {
            return true;
        }
        /// <summary>計算途中の初期化</summary>
        public virtual bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList)
        {
            return true;
        }
        /// <summary>保存データを作る</summary>
        public virtual McCmnElementOutData CreateOutData()
        {
            // Each call gives a new, empty McCmnElementOutData.
            return new McCmnElementOutData();
        }
        /// <summary>プロパティを設定する</summary>
        public override bool SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
            // The as-cast yields null when csPropertyInfo is not a McModelPropertyIF, so the
            // McModelPropertyIF overload then receives null rather than an exception being raised
            // here.
            return SetProperty(csPropertyInfo as McModelPropertyIF);
        }

        /// <summary>受信接続の妥当性を調べる</summary>
        protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData)
        {
            return ReceiveConnectionCheck(ref csErrorInf);
        }
        /// <summary>送信接続の妥当性を調べる</summary>
        protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
        {
            return SendConnectionCheck(ref csErrorInf);
        }
        /// <summary>初回計算前の初期化</summary>
        protected override bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            return Initialize(ref csInitialData);
        }
        /// <summary>計算途中の初期化</summary>
        protected override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            // Returns true without calling the public OnlineInitialize, so an override of that
            // method is not reached through this call.
            return true;
        }
        /// <summary>計算（受信データは m_csInputData から直接読む）</summary>
        protected override long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            // Returns 0 without reading lInputDataNum or csInputCellData.
            return 0;
        }
        /// <summary>計算結果の送信</summary>
        protected override long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData)
        {
            return DataFusion();
        }
        /// <summary>モデルプロパティを格納する</summary>
        public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            // McCellModelPropertyIF extends McModelPropertyIF, so this cast succeeds for any
            // argument, null included.
            return SetProperty((McModelPropertyIF)csCellMdlPropertyInfo);
        }
        /// <summary>計算途中のプロパティを格納する</summary>
        public override bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            // This is an explicit cast, so an argument that is not a McPropertyInfoRoot raises
            // InvalidCastException here.
            return SetOnlineProperty((McPropertyInfoRoot)csCellMdlPropertyInfo);
        }
    }
}
