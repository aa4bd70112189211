/*
 * Turns an element's McCalModel calls into calls to the abstract per-port hooks of a concrete
 * model. IsAbleToCalculate and Initialize rebuild the receive and send arrays from the transfer
 * lists, in list order. Initialize and Calculate then set every receive cell to m_csSimTime before
 * running the hook. DataFusion lets the hook write the send cells, then stamps them with
 * m_csSimTime and sends them. GainSimulationTime moves m_csSimTime on by m_csDltTime, so the
 * caller's order of Calculate, DataFusion and GainSimulationTime decides which time each step
 * reads and sends. Memorize and Remember snapshot and restore m_csCalInfo.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.Interface.Model
{
    /// <summary>
    /// 状態計算モデルの基底クラス：要素からの呼び出しをモデルの処理へ渡す。
    /// 受信データは計算時刻に合わせてから Calculate を呼ぶ。計算時刻は GainSimulationTime で進め、
    /// DataFusion でモデルが用意した送信セルをその時の計算時刻で送信する。
    /// </summary>
    public abstract class McStateCalModelBase : McCalModel
    {
        /// <summary>要素</summary>
        protected McElement m_csElement;
        /// <summary>計算用データ</summary>
        protected McCalInfo m_csCalInfo;
        /// <summary>記憶した計算用データ</summary>
        protected McCalInfo m_csMemoryCalInfo;
        /// <summary>現在の計算時刻</summary>
        protected HySTime m_csSimTime = new HySTime(0);
        /// <summary>計算刻み時間</summary>
        protected HySTime m_csDltTime = new HySTime(0);
        /// <summary>計算開始時刻</summary>
        protected HySTime m_csStartTime = new HySTime(0);
        /// <summary>到達目標時刻</summary>
        protected HySTime m_csTargetTime = new HySTime(0);
        /// <summary>シミュレーション終了時刻</summary>
        protected HySTime m_csGoalTime = new HySTime(0);
        /// <summary>計算開始からの経過時間</summary>
        protected HySTime m_csTotalPassingTime = new HySTime(0);
        /// <summary>解法</summary>
        protected McDefine.SolutionType m_eSolutionType = McDefine.SolutionType.CS;
        /// <summary>データ統合の時期</summary>
        protected McDefine.DataFusionTiming m_eDataFusionTiming = McDefine.DataFusionTiming.AFTER_CALC;
        /// <summary>シミュレーションデータコンテナ</summary>
        protected HySSimulationDataContainer m_csDataContainer;
        /// <summary>シミュレーションID</summary>
        protected HySIdentifier m_csSimulationID;
        /// <summary>受信データ数</summary>
        protected long m_lInputDataNum;
        /// <summary>送信データ数</summary>
        protected long m_lOutputDataNum;
        /// <summary>受信した伝送データ（受信ポート順）</summary>
        protected McTranInfo[] m_csInputData = new McTranInfo[0];
        /// <summary>受信データ（受信ポート順）</summary>
        protected McReceiveCellDataIF[] m_csInputCellData = new McReceiveCellDataIF[0];
        /// <summary>送信データ（送信ポート順）</summary>
        public McSendCellDataIF[] m_OutputCellData = new McSendCellDataIF[0];

        /// <summary>要素の識別子を取得する</summary>
        public virtual HySIdentifier GetID()
        {
            // Returns null while SetElement has not been called or was given null.
            return m_csElement == null ? null : m_csElement.GetID();
        }
        /// <summary>要素を設定する</summary>
        public virtual void SetElement(McElement csElement)
        {
            m_csElement = csElement;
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
            // The "as" cast gives null when the property is not an McCellModelPropertyIF, and the
            // abstract overload then receives null. The argument's static type makes this bind to
            // the abstract overload, not to this method again.
            return SetProperty(csPropertyInfo as McCellModelPropertyIF);
        }
        /// <summary>解法を設定する</summary>
        public virtual void SetSolutionType(McDefine.SolutionType eType)
        {
            m_eSolutionType = eType;
        }
        /// <summary>解法を取得する</summary>
        public virtual McDefine.SolutionType GetSolutionType()
        {
            return m_eSolutionType;
        }
        /// <summary>データ統合の時期を設定する</summary>
        public virtual void SetDataFusionTiming(McDefine.DataFusionTiming eTiming)
        {
            m_eDataFusionTiming = eTiming;
        }
        /// <summary>データ統合の時期を取得する</summary>
        public virtual McDefine.DataFusionTiming GetDataFusionTiming()
        {
            return m_eDataFusionTiming;
        }
        /// <summary>現在の計算時刻を設定する</summary>
        public virtual void SetSimulationTime(HySTime csTime)
        {
            // Keeps the result of Clone rather than the caller's reference, so the caller's later
            // changes to csTime are not read through this field.
            m_csSimTime = csTime.Clone();
        }
        /// <summary>現在の計算時刻を取得する</summary>
        public virtual HySTime GetSimulationTime()
        {
            return m_csSimTime;
        }
        /// <summary>計算開始時刻を設定する</summary>
        public virtual void SetStartTime(HySTime csTime)
        {
            m_csStartTime = csTime.Clone();
        }
        /// <summary>到達目標時刻を設定する</summary>
        public virtual void SetTargetTime(HySTime csTime)
        {
            m_csTargetTime = csTime.Clone();
        }
        /// <summary>次の計算時刻と刻み時間を設定する</summary>
        public virtual void SetNextTargetTime(ref HySTime csCalTime, ref HySTime csDltTime)
        {
            // Sets the time first and the delta second. The delta only takes effect while the
            // current delta is not positive.
            SetSimulationTime(csCalTime);
            SetDeltaTime(csDltTime);
        }
        /// <summary>計算刻み時間を設定する（モデルがプロパティで決めていればそちらを使う）</summary>
        public virtual void SetDeltaTime(HySTime csTime)
        {
            // The field starts at 0 s, so the first positive value passed is kept. If a model has
            // already set, for example, 60 s from its properties, a later call with 30 s is
            // ignored.
            if (m_csDltTime.TotalSec() <= 0)
            {
                m_csDltTime = csTime.Clone();
            }
        }
        /// <summary>シミュレーション終了時刻を設定する</summary>
        public virtual void SetSimuGoalTime(HySTime csTime)
        {
            m_csGoalTime = csTime.Clone();
        }
        /// <summary>
        /// 伝送データの一覧から受信・送信データの配列を作る
        /// </summary>
        protected virtual void SetCellDataArray(HySDataLinkedList csInputDataList, HySDataLinkedList csOutputDataList)
        {
            // Each call allocates new arrays that replace earlier ones. Index i in each array
            // matches item i of its list, which is the port order the hooks rely on.
            m_lInputDataNum = csInputDataList.GetCount();
            m_csInputData = new McTranInfo[m_lInputDataNum];
            m_csInputCellData = new McReceiveCellDataIF[m_lInputDataNum];
            for (long lIdx = 0; lIdx < m_lInputDataNum; lIdx++)
            {
                // The explicit cast throws InvalidCastException if an item in the list is not an
                // McTranInfo.
                m_csInputData[lIdx] = (McTranInfo)csInputDataList.GetData(lIdx);
                m_csInputCellData[lIdx] = m_csInputData[lIdx].GetReceiveCellData();
            }
            m_lOutputDataNum = csOutputDataList.GetCount();
            m_OutputCellData = new McSendCellDataIF[m_lOutputDataNum];
            for (long lIdx = 0; lIdx < m_lOutputDataNum; lIdx++)
            {
                m_OutputCellData[lIdx] = ((McTranInfo)csOutputDataList.GetData(lIdx)).GetSendCellData();
            }
        }
        /// <summary>受信データを計算時刻に合わせる</summary>
        protected virtual void SetReceiveTime()
        {
            // Only the first m_lInputDataNum cells are visited. Before SetCellDataArray has run,
            // that count is 0 and nothing is set.
            for (long lIdx = 0; lIdx < m_lInputDataNum; lIdx++)
            {
                m_csInputCellData[lIdx].SetCurrentTime(m_csSimTime);
            }
        }
        /// <summary>受信・送信接続の妥当性を調べる（初期化の前に呼ばれる）</summary>
        public virtual bool IsAbleToCalculate(ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList, ref McStructErrorInfo csErrorInf)
        {
            // Builds the arrays here so both checks see the same port order as Initialize will
            // later.
            SetCellDataArray(csInputDataList, csOutputDataList);
            bool bRecv = ReceiveConnectionCheck(ref csErrorInf, m_lInputDataNum, m_csInputCellData);
            bool bSend = SendConnectionCheck(ref csErrorInf, m_lOutputDataNum, m_OutputCellData);
            // Both checks have already run before the && is evaluated. Receive and send errors are
            // therefore both added to csErrorInf even when the receive check fails.
            return bRecv && bSend;
        }
        /// <summary>初期化（受信データは計算時刻に合わせる）</summary>
        public virtual bool Initialize(ref McPropertyInfoRoot csInitialData, ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList)
        {
            SetCellDataArray(csInputDataList, csOutputDataList);
            // Elapsed time at the current simulation time. For example, start 0 s and sim time
            // 3600 s give 3600 s.
            m_csTotalPassingTime = new HySTime(m_csSimTime.TotalSec() - m_csStartTime.TotalSec());
            // Receive cells must be set to the simulation time before the hook reads interpolated
            // cells from them.
            SetReceiveTime();
            // The different argument list binds this call to the protected abstract hook, which
            // receives the freshly built receive array.
            return Initialize(ref csInitialData, m_lInputDataNum, ref m_csInputCellData);
        }
        /// <summary>１ステップの計算（受信データは計算時刻に合わせ、経過時間はステップの終わりまで）</summary>
        public virtual long Calculate(ref HySDataLinkedList csInputDataList)
        {
            // Elapsed time runs to the end of the step, while the receive cells stay at its start.
            // For example, start 0 s, sim time 3600 s and delta 600 s give 4200 s elapsed, with
            // the receive cells read at 3600 s.
            m_csTotalPassingTime = new HySTime(m_csSimTime.TotalSec() + m_csDltTime.TotalSec() - m_csStartTime.TotalSec());
            SetReceiveTime();
            // The csInputDataList argument is not used. The hook gets the arrays built by the last
            // Initialize or IsAbleToCalculate, so one of them must have run first.
            return Calculate(m_lInputDataNum, ref m_csInputCellData);
        }
        /// <summary>
        /// モデルが用意した送信セルを現在の計算時刻で送信する
        /// </summary>
        public virtual long DataFusion(ref HySDataLinkedList csOutputDataList)
        {
            // The hook fills the send cells first. Its result is returned, but the loop below
            // sends every output whatever lRet is.
            long lRet = DataFusion(m_lOutputDataNum, ref m_OutputCellData);
            for (long lIdx = 0; lIdx < m_lOutputDataNum; lIdx++)
            {
                // Each output is stamped with m_csSimTime as it is at this call. Whether
                // GainSimulationTime ran before this call decides if the results carry the step's
                // start or end time.
                m_OutputCellData[lIdx].SetCurrentTime(m_csSimTime);
                m_OutputCellData[lIdx].SendData();
            }
            return lRet;
        }
        /// <summary>収束したか（常に収束）</summary>
        public virtual bool IsConverged()
        {
            return true;
        }
        /// <summary>計算開始前の準備</summary>
        public virtual bool ReadyCalculation()
        {
            return true;
        }
        /// <summary>計算終了後の処理</summary>
        public virtual bool CompleteCalculation()
        {
            return true;
        }
        /// <summary>計算中断時の処理</summary>
        public virtual bool SuspendCalculation()
        {
            return true;
        }
        /// <summary>計算時刻を刻み時間だけ進める</summary>
        public virtual void GainSimulationTime()
        {
            // Assigns the HySTime returned by the + operator to the field. A delta of 0 leaves the
            // time where it is.
            m_csSimTime = m_csSimTime + m_csDltTime;
        }
        /// <summary>刻み時間を自動で変える（固定刻み）</summary>
        public virtual void ChangeDeltaTimeAutomatically()
        {
        }
        /// <summary>シミュレーションデータコンテナを設定する</summary>
        public virtual void SetSimDataContainer(HySSimulationDataContainer csDataContainer)
        {
            m_csDataContainer = csDataContainer;
        }
        /// <summary>シミュレーションIDを設定する</summary>
        public virtual void SetSimulationID(HySIdentifier csSimulationID)
        {
            m_csSimulationID = csSimulationID;
        }
        /// <summary>状態を書き出す</summary>
        public virtual bool FileOUT(HySDataRoot csData)
        {
            return true;
        }
        /// <summary>状態を読み込む</summary>
        public virtual bool FileIN(HySDataRoot csData)
        {
            return true;
        }
        /// <summary>計算用データを記憶する</summary>
        public virtual void Memorize()
        {
            // Needs SetCalInfo to have been given a non-null object first; otherwise the Clone
            // call throws NullReferenceException. A second call replaces the previous snapshot.
            m_csMemoryCalInfo = m_csCalInfo.Clone();
        }
        /// <summary>記憶した計算用データに戻す</summary>
        public virtual void Remember()
        {
            // Remember before any Memorize does nothing. Otherwise the snapshot is copied into the
            // existing m_csCalInfo object rather than replacing it, so other holders of that
            // object also see the restored values.
            if (m_csMemoryCalInfo != null)
            {
                m_csCalInfo.CopyInfo(m_csMemoryCalInfo);
            }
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
    }
}
