using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.Interface.Model
{
    /// <summary>
    /// 状態計算モデルの基底クラス：要素からの呼び出しをモデルの処理へ渡す
    /// </summary>
    public abstract class McStateCalModelBase : McCalModel
    {
        /// <summary>要素</summary>
        protected McElement m_csElement;
        /// <summary>計算用データ</summary>
        protected McCalInfo m_csCalInfo;
        /// <summary>現在の計算時刻</summary>
        protected HySTime m_csSimTime = new HySTime(0);
        /// <summary>計算刻み時間</summary>
        protected HySTime m_csDltTime = new HySTime(0);
        /// <summary>計算開始からの経過時間</summary>
        protected HySTime m_csTotalPassingTime = new HySTime(0);
        /// <summary>受信データ数</summary>
        protected long m_lInputDataNum;
        /// <summary>送信データ数</summary>
        protected long m_lOutputDataNum;

        /// <summary>要素の識別子を取得する</summary>
        public virtual HySIdentifier GetID()
        {
            return m_csElement == null ? null : m_csElement.GetID();
        }
        /// <summary>計算刻み時間を取得する</summary>
        public virtual HySTime GetDeltaTime()
        {
            return m_csDltTime;
        }
        /// <summary>計算用データを設定する</summary>
        public virtual void SetCalInfo(McCalInfo csCalInfo)
        {
            m_csCalInfo = csCalInfo;
        }
        /// <summary>計算用データを取得する</summary>
        public virtual McCalInfo GetCalInfo()
        {
            return m_csCalInfo;
        }
        /// <summary>プロパティを設定する</summary>
        public virtual bool SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
            return SetProperty(csPropertyInfo as McCellModelPropertyIF);
        }

        /// <summary>受信接続の妥当性を調べる</summary>
        protected abstract bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData);
        /// <summary>送信接続の妥当性を調べる</summary>
        protected abstract bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData);
        /// <summary>初回計算前の初期化</summary>
        protected abstract bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData);
        /// <summary>計算途中の初期化</summary>
        protected abstract bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData);
        /// <summary>１ステップの計算（0:正常、負:エラー）</summary>
        protected abstract long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData);
        /// <summary>計算結果を送信データへ書く（0:正常、負:エラー）</summary>
        protected abstract long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData);
        /// <summary>モデルプロパティをモデルに格納する</summary>
        public abstract bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo);
        /// <summary>計算途中のプロパティをモデルに格納する</summary>
        public abstract bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo);
        /// <summary>計算終了後の処理</summary>
        public virtual bool CompleteCalculation()
        {
            return true;
        }
    }
}
