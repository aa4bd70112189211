/*
 * Runs one project. ModelConstruction builds the element network from the structure information
 * and checks it. CmdInitializeSimulation sets times and starts a new calculation lot, and the
 * start and restart commands run the calculation through RunCalculation. The root controller
 * m_csRootCtl holds the current time and the pause, stop and target state. SetSimThreadCtl, and
 * the SetSimu* time setters, must be called before construction and initialization.
 */
using System;
using System.IO;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.CoreImpl.Data.ProjectCtl;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSSimulator;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.StructInfo;
using CommonMP.BELVOLOR.CoreImpl.Model;

namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// BELVOLOR シミュレータ：プロジェクトの構造情報から要素のネットワークを組み、
    /// 開始時刻から終了時刻まで計算する（HySSimThreadController が操作する）
    /// </summary>
    public class McSimulator : HySSimulatorRoot
    {
        /// <summary>シミュレーションスレッドコントローラ</summary>
        protected HySSimThreadCtl m_csSimThreadCtl;
        /// <summary>シミュレータID</summary>
        protected HySID m_csID;
        /// <summary>モデルファクトリ</summary>
        protected McModelFactorySet m_csFactorySet;
        /// <summary>プロジェクトの構造情報</summary>
        protected McStructInfo m_csStructInfo;
        /// <summary>シミュレーションデータ（時刻）</summary>
        protected HySSimulationDataContainer m_csContainer = new HySSimulationDataContainer();
        /// <summary>全体のグループ要素</summary>
        protected McGrElement m_csRootElement;
        /// <summary>全体のグループの制御モデル</summary>
        protected McGrElementCtl m_csRootCtl = new McGrElementCtl();
        /// <summary>計算開始時刻</summary>
        protected HySTime m_csStartTime;
        /// <summary>計算終了時刻</summary>
        protected HySTime m_csGoalTime;
        /// <summary>現在時刻</summary>
        protected HySTime m_csSimuTime;
        /// <summary>計算刻み時間</summary>
        protected HySTime m_csDeltaTime;

        /// <summary>
        /// コンストラクタ（時刻はプロジェクトの値）
        /// </summary>
        public McSimulator(HySID csID, McModelFactorySet csFactorySet, McStructInfo csStructInfo)
        {
            m_csID = csID;
            m_csFactorySet = csFactorySet;
            m_csStructInfo = csStructInfo;
            // These fill only the data container; the time fields used by initialization and
            // progress come from the SetSimu* setters.
            m_csContainer.SetStartTime(csStructInfo.GetStartTime());
            m_csContainer.SetSimuTime(csStructInfo.GetStartTime());
            m_csContainer.SetGoalTime(csStructInfo.GetGoalTime());
            m_csContainer.SetDeltaTime(csStructInfo.GetDeltaTime());
        }
        /// <summary>シミュレーションスレッドコントローラを設定する</summary>
        public void SetSimThreadCtl(HySSimThreadCtl csSimThreadCtl)
        {
            m_csSimThreadCtl = csSimThreadCtl;
        }
        /// <summary>種別を取得する</summary>
        public HySKind GetSimKind()
        {
            return McDefine.SIMULATOR_KIND;
        }
        /// <summary>識別子を取得する</summary>
        public HySIdentifier GetID()
        {
            return m_csID;
        }
        /// <summary>シミュレーションデータコンテナを取得する</summary>
        public HySDataRoot GetContainer()
        {
            return m_csContainer;
        }
        /// <summary>
        /// 要素のネットワークを組み、接続を確かめる（チェックのメッセージは通知に付く）
        /// </summary>
        public bool ModelConstruction(HySSysEvent csEvent)
        {
            McStructCheckData csCheck = new McStructCheckData();
            McStructGroupElement csRootStruct = m_csStructInfo.GetRootElement();
            // The root group is made by the system model factory under the simulator's own ID, and
            // the root controller becomes its calculation model.
            m_csRootElement = (McGrElement)m_csFactorySet.CreateGroupElement(McModelLibraryDefine.SYSTEM_MODEL_FACTORY, McModelLibraryDefine.ELEMENT_GROUP, m_csID);
            m_csRootElement.SetCalModel(m_csRootCtl);
            bool bRet = m_csRootElement.ModelConstruction(csRootStruct, m_csFactorySet, ref csCheck);
            // 全体の外は無いので、プロジェクトに無い要素への接続は誤り
            HySDataLinkedList csConList = csRootStruct.GetConnectionList();
            // Each end of every top-level connection must be a top-level element; a connection
            // missing both ends adds two errors.
            for (long lIdx = 0; lIdx < csConList.GetCount(); lIdx++)
            {
                McStructConnection csCon = (McStructConnection)csConList.GetData(lIdx);
                HySIdentifier csUpper = null, csLower = null;
                long lElmIdx = 0;
                csCon.GetConnectionElement(ref csUpper, ref csLower);
                foreach (HySIdentifier csElmID in new HySIdentifier[] { csUpper, csLower })
                {
                    if (m_csRootElement.GetElement(csElmID, ref lElmIdx) == null)
                    {
                        csCheck.AddCheckErrorData(csCon.GetID(), csCon.GetTranInfo().GetModelKind(), "Connection to an element that is not there: " + csElmID);
                        bRet = false;
                    }
                }
            }
            // This alias starts as the same object as csCheck, so errors that Prepare and
            // IsAbleToCalculate report through it are counted in GetErrorNum.
            McStructErrorInfo csErrorInfo = csCheck;
            // The order check runs only after a successful Prepare; any result other than normal
            // is reported as a loop.
            if (bRet && m_csRootElement.Prepare(ref csErrorInfo) && m_csRootElement.CheckCalculationOrder() != McDefine.CALCULATION_NORMAL_RETURN)
            {
                csCheck.AddCheckErrorData(m_csID, McModelLibraryDefine.ELEMENT_GROUP, "Connections make a loop.");
            }
            if (bRet && csCheck.GetErrorNum() == 0)
            {
                // Runs only when no error has been found so far.
                m_csRootElement.IsAbleToCalculate(ref csErrorInfo);
            }
            // The check text goes out with the result whether or not construction succeeded.
            m_csSimThreadCtl.SetSuppMessage(new HySString(csCheck.ToString()));
            return bRet && csCheck.GetErrorNum() == 0;
        }
        /// <summary>時刻を設定して全要素を初期化する（新しい計算ロットを始める）</summary>
        public bool CmdInitializeSimulation(HySSysEvent csEvent)
        {
            // 計算結果の登録に使うプロジェクト情報と、実行毎の新しい計算ロット
            m_csContainer.SetData(McDefine.HYM_DATA_PROJECT_INFO, new McProjectInfData(m_csID, new HySString(Path.GetFileNameWithoutExtension(m_csID.ToString()))));
            // GUID format "N" gives 32 hex digits without hyphens, so each initialization starts a
            // new lot tagged with the current time.
            m_csContainer.SetData(HySCalcLotInfo.DATA_KEY_CALC_LOT, new HySCalcLotInfo(new HySID(Guid.NewGuid().ToString("N")), HySCalendar.CreateNowTime()));
            m_csRootElement.SetStartTime(m_csStartTime);
            m_csRootElement.SetSimulationTime(m_csSimuTime);
            m_csRootElement.SetSimuGoalTime(m_csGoalTime);
            // The target is the goal time, so one start runs to the end unless it is paused or
            // stopped.
            m_csRootElement.SetTargetTime(m_csGoalTime);
            m_csRootElement.SetDeltaTime(m_csDeltaTime);
            m_csRootElement.SetSimDataContainer(m_csContainer);
            return m_csRootElement.SimInitialize();
        }
        /// <summary>計算する（作業スレッドで呼ばれる）</summary>
        public bool CmdStartSimulation(HySSysEvent csEvent)
        {
            return RunCalculation();
        }
        /// <summary>一時停止を解いて計算を続ける（作業スレッドで呼ばれる）</summary>
        public bool CmdRestartSimulation(HySSysEvent csEvent)
        {
            // The pause is cleared on the root controller before the loop resumes from the current
            // time.
            m_csRootCtl.RestartCalculation();
            return RunCalculation();
        }
        /// <summary>
        /// 終了時刻まで計算し、完了・異常終了を通知する（一時停止・中止ではそこで戻る）
        /// </summary>
        protected virtual bool RunCalculation()
        {
            // A negative result means failure; the message gives the simulation time in seconds at
            // which the calculation stopped.
            if (m_csRootElement.Calculate() < 0)
            {
                m_csSimThreadCtl.SetSuppMessage(new HySString("Calculation failed at " + m_csRootCtl.GetSimulationTime().TotalSec()));
                m_csSimThreadCtl.NoticeCalculationAbend();
                return false;
            }
            // Completion is announced only when the target is reached; after a pause or stop this
            // returns true with no notice.
            if (m_csRootCtl.IsReachedTarget())
            {
                m_csRootElement.CompleteCalculation();
                m_csSimThreadCtl.NoticeCompleteCalculation();
            }
            return true;
        }
        /// <summary>ステップの区切りで一時停止させる</summary>
        public bool CmdPauseSimulation(HySSysEvent csEvent)
        {
            m_csRootCtl.PauseCalculation();
            return true;
        }
        /// <summary>ステップの区切りで中止させる</summary>
        public bool CmdStopSimulation(HySSysEvent csEvent)
        {
            m_csRootCtl.StopCalculation();
            return true;
        }
        /// <summary>他のイベントは扱わない</summary>
        public bool CmdArbitraryEvent(HySSysEvent csEvent)
        {
            return false;
        }
        /// <summary>計算進捗（％）を取得する</summary>
        public long GetSimulationProgress(HySSysEvent csEvent)
        {
            double dAll = m_csGoalTime.TotalSec() - m_csStartTime.TotalSec();
            // Example: a start of 0 s, a goal of 3600 s and a current time of 900 s give
            // 900*100/3600 = 25. The cast truncates, and a span of zero or less reports 100.
            return dAll <= 0 ? 100 : (long)((m_csRootCtl.GetSimulationTime().TotalSec() - m_csStartTime.TotalSec()) * 100 / dAll);
        }
        /// <summary>終了処理</summary>
        public void Terminate()
        {
        }
        /// <summary>計算開始時刻を設定する</summary>
        public void SetSimuStartTime(HySTime csTime)
        {
            m_csStartTime = csTime;
        }
        /// <summary>計算終了時刻を設定する</summary>
        public void SetSimuGoalTime(HySTime csTime)
        {
            m_csGoalTime = csTime;
        }
        /// <summary>現在時刻を設定する</summary>
        public void SetSimuTime(HySTime csTime)
        {
            m_csSimuTime = csTime;
        }
        /// <summary>現在時刻を取得する</summary>
        public HySTime GetSimuTime()
        {
            // Reads the root controller's time, not the m_csSimuTime field, which only feeds
            // initialization.
            return m_csRootCtl.GetSimulationTime();
        }
        /// <summary>計算刻み時間を設定する</summary>
        public void SetSimuDeltaTime(HySTime csTime)
        {
            m_csDeltaTime = csTime;
        }
    }
}
