/*
 * Runs a group of elements as one model. The owner supplies elements, send ports and connections
 * through the setters. CheckCalculationOrder sorts the elements so upstream ones come first.
 * Initialize then starts each element in that order and has it send its initial state. Calculate
 * advances all elements step by step to the target time. The group's times reach the elements
 * through Initialize and SetTargetTime. m_bPause and m_bStop are volatile flags that another
 * thread may set, and they are checked only between steps. Several interface members return fixed
 * answers or do nothing.
 */
using System.Collections.Generic;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Controller;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// グループの制御モデル：接続から計算順を決め、各要素を上流から順に初期化してその状態を送信させる。
    /// 刻み時間毎に、各要素を上流から順にその要素の時刻がステップの終わりに達するまで
    /// Calculate、時刻を進め、DataFusion させて目標時刻まで進める。
    /// 一時停止・中止はステップの区切りで効く。
    /// </summary>
    public class McGrElementCtl : McCalModel
    {
        /// <summary>グループ要素</summary>
        protected McElement m_csElement;
        /// <summary>計算用データ</summary>
        protected McCalInfo m_csCalInfo;
        /// <summary>要素（計算順）</summary>
        protected LinkedList<McElement> m_csElementList = new LinkedList<McElement>();
        /// <summary>要素（指示用）</summary>
        protected LinkedList<McElement> m_csElementListForCommand = new LinkedList<McElement>();
        /// <summary>グループの送信ポート</summary>
        protected List<McSendPort> m_csSendPortList;
        /// <summary>接続</summary>
        protected LinkedList<McConnection> m_csConnectionList;
        /// <summary>現在の計算時刻</summary>
        protected HySTime m_csSimTime = new HySTime(0);
        /// <summary>計算開始時刻</summary>
        protected HySTime m_csStartTime = new HySTime(0);
        /// <summary>到達目標時刻</summary>
        protected HySTime m_csTargetTime = new HySTime(0);
        /// <summary>シミュレーション終了時刻</summary>
        protected HySTime m_csGoalTime = new HySTime(0);
        /// <summary>計算刻み時間</summary>
        protected HySTime m_csDltTime = new HySTime(0);
        /// <summary>一時停止の指示</summary>
        protected volatile bool m_bPause;
        /// <summary>中止の指示</summary>
        protected volatile bool m_bStop;

        /// <summary>要素一覧を設定する</summary>
        public void SetElementList(LinkedList<McElement> csCalcOrderList, LinkedList<McElement> csCommandList)
        {
            m_csElementList = csCalcOrderList;
            m_csElementListForCommand = csCommandList;
        }
        /// <summary>グループの送信ポート一覧を設定する</summary>
        public void SetSendPortList(List<McSendPort> csSendPortList)
        {
            m_csSendPortList = csSendPortList;
        }
        /// <summary>接続一覧を設定する</summary>
        public void SetConnectionList(LinkedList<McConnection> csConnectionList)
        {
            m_csConnectionList = csConnectionList;
        }
        /// <summary>
        /// 接続から計算順を決める（上流の要素が先、決まらない要素の順は元のまま）
        /// </summary>
        /// <returns>CALCULATION_NORMAL_RETURN、接続が循環していれば -1</returns>
        public long CheckCalculationOrder()
        {
            // Builds the order by repeatedly taking a remaining element whose upstream elements
            // are all itself, already placed, or outside this group.
            List<McElement> csRest = new List<McElement>(m_csElementList);
            List<McElement> csOrder = new List<McElement>();
            while (csRest.Count > 0)
            {
                // Find returns the first match in current order, so unrelated elements keep their
                // relative order. The cast throws if an element is not McCmnElement.
                McElement csReady = csRest.Find(csElm => ((McCmnElement)csElm).GetUpperElementList().TrueForAll(
                    csUpper => csUpper == csElm || csOrder.Contains(csUpper) || !csRest.Contains(csUpper)));
                // When no element is ready, the remaining ones feed each other in a cycle (for
                // example, A upstream of B and B upstream of A), and the list is left unchanged.
                if (csReady == null)
                {
                    return -1;
                }
                csOrder.Add(csReady);
                csRest.Remove(csReady);
            }
            // The same list object is refilled, so whoever passed it in through SetElementList
            // sees the new order.
            m_csElementList.Clear();
            csOrder.ForEach(csElm => m_csElementList.AddLast(csElm));
            return McDefine.CALCULATION_NORMAL_RETURN;
        }
        /// <summary>中継の連続性を保つ（ポートは伝送データを共有するので何もしない）</summary>
        public void MakeContinuity()
        {
        }
        /// <summary>計算を中止する</summary>
        public void StopCalculation()
        {
            // Only sets a flag; Calculate finishes the current step before it checks.
            m_bStop = true;
        }
        /// <summary>計算を一時停止する</summary>
        public void PauseCalculation()
        {
            m_bPause = true;
        }
        /// <summary>一時停止を解く</summary>
        public void RestartCalculation()
        {
            m_bPause = false;
        }
        /// <summary>目標時刻に達したか</summary>
        public bool IsReachedTarget()
        {
            // True once the current time is at or after the target.
            return !m_csSimTime.Before(m_csTargetTime);
        }

        /// <summary>グループ要素を設定する</summary>
        public void SetElement(McElement csElement)
        {
            m_csElement = csElement;
        }
        /// <summary>計算用データを設定する</summary>
        public void SetCalInfo(McCalInfo csCalInfo)
        {
            m_csCalInfo = csCalInfo;
        }
        /// <summary>計算用データを取得する</summary>
        public McCalInfo GetCalInfo()
        {
            return m_csCalInfo;
        }
        /// <summary>グループのプロパティを設定する</summary>
        public bool SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
            // Accepts any property and ignores it.
            return true;
        }
        /// <summary>解法を設定する</summary>
        public void SetSolutionType(McDefine.SolutionType eType)
        {
        }
        /// <summary>解法を取得する</summary>
        public McDefine.SolutionType GetSolutionType()
        {
            return McDefine.SolutionType.CS;
        }
        /// <summary>データ統合の時期を設定する</summary>
        public void SetDataFusionTiming(McDefine.DataFusionTiming eTiming)
        {
        }
        /// <summary>データ統合の時期を取得する（計算の後）</summary>
        public McDefine.DataFusionTiming GetDataFusionTiming()
        {
            return McDefine.DataFusionTiming.AFTER_CALC;
        }
        /// <summary>現在の計算時刻を設定する</summary>
        public void SetSimulationTime(HySTime csTime)
        {
            m_csSimTime = csTime.Clone();
        }
        /// <summary>現在の計算時刻を取得する</summary>
        public HySTime GetSimulationTime()
        {
            return m_csSimTime;
        }
        /// <summary>計算開始時刻を設定する</summary>
        public void SetStartTime(HySTime csTime)
        {
            m_csStartTime = csTime.Clone();
        }
        /// <summary>到達目標時刻を設定する</summary>
        public void SetTargetTime(HySTime csTime)
        {
            m_csTargetTime = csTime.Clone();
        }
        /// <summary>次の計算時刻と刻み時間を設定する</summary>
        public void SetNextTargetTime(ref HySTime csCalTime, ref HySTime csDltTime)
        {
            // Sets the current time and the delta; the ref parameters are not modified.
            SetSimulationTime(csCalTime);
            SetDeltaTime(csDltTime);
        }
        /// <summary>計算刻み時間を設定する</summary>
        public void SetDeltaTime(HySTime csTime)
        {
            m_csDltTime = csTime.Clone();
        }
        /// <summary>シミュレーション終了時刻を設定する</summary>
        public void SetSimuGoalTime(HySTime csTime)
        {
            m_csGoalTime = csTime.Clone();
        }
        /// <summary>各要素に時刻を設定して上流から順に初期化し、初期状態を開始時刻で送信させる</summary>
        public bool Initialize(ref McPropertyInfoRoot csInitialData, ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList)
        {
            // Clears pause and stop, so a new run can start after an earlier stop.
            m_bPause = false;
            m_bStop = false;
            // Runs in calculation order, so each upstream element has already sent its initial
            // state when a downstream element initializes. The group times must be set before this
            // call.
            foreach (McElement csElm in m_csElementList)
            {
                McCmnElement csCmn = (McCmnElement)csElm;
                csCmn.SetStartTime(m_csStartTime);
                csCmn.SetSimulationTime(m_csSimTime);
                csCmn.SetSimuGoalTime(m_csGoalTime);
                csCmn.SetDeltaTime(m_csDltTime);
                // Stops at the first element that fails to initialize or whose forced send returns
                // a negative value, and later elements stay uninitialized.
                if (!csCmn.SimInitialize() || csCmn.ForceDataFusion() < 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>各要素の接続の妥当性を調べる（全要素のメッセージを集める）</summary>
        public bool IsAbleToCalculate(ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList, ref McStructErrorInfo csErrorInf)
        {
            bool bRet = true;
            foreach (McElement csElm in m_csElementList)
            {
                // The element call comes before && bRet, so every element is checked and adds its
                // messages even after an earlier failure.
                bRet = ((McCmnElement)csElm).IsAbleToCalculate(ref csErrorInf) && bRet;
            }
            return bRet;
        }
        /// <summary>
        /// 目標時刻まで（一時停止・中止の指示があればそのステップの終わりまで）刻み時間毎に計算する
        /// </summary>
        /// <returns>CALCULATION_NORMAL_RETURN、要素の計算が失敗すれば -1</returns>
        public long Calculate(ref HySDataLinkedList csInputDataList)
        {
            // Each pass is one group step, and pause and stop are read only here.
            while (m_csSimTime.Before(m_csTargetTime) && !m_bPause && !m_bStop)
            {
                // The step end is the current time plus delta, capped at the target. Example: time
                // 0, delta 60 and target 90 give steps ending at 60 and 90.
                HySTime csStepEnd = m_csSimTime + m_csDltTime;
                if (csStepEnd.After(m_csTargetTime))
                {
                    csStepEnd = m_csTargetTime.Clone();
                }
                foreach (McElement csElm in m_csElementList)
                {
                    McCmnElement csCmn = (McCmnElement)csElm;
                    // An element repeats calculate, advance and send until its own time reaches
                    // the step end, so an element whose time grows by less than the group delta
                    // runs several times per step.
                    while (csCmn.GetCalModel().GetSimulationTime().Before(csStepEnd))
                    {
                        csCmn.SetTargetTime(csStepEnd);
                        if (csCmn.Calculate() < 0)
                        {
                            // On failure m_csSimTime stays at the start of the step, while
                            // elements that already ran this step keep their advanced times.
                            return -1;
                        }
                        csCmn.GainSimulationTime();
                        if (csCmn.DataFusion() < 0)
                        {
                            return -1;
                        }
                    }
                }
                // The group time is set to the step end rather than advanced by delta, so the last
                // step may be shorter.
                m_csSimTime = csStepEnd;
            }
            return McDefine.CALCULATION_NORMAL_RETURN;
        }
        /// <summary>収束したか（常に収束）</summary>
        public bool IsConverged()
        {
            // Always true, so no convergence iteration takes place.
            return true;
        }
        /// <summary>グループとしての送信はしない</summary>
        public long DataFusion(ref HySDataLinkedList csOutputDataList)
        {
            return 0;
        }
        /// <summary>計算開始前の準備</summary>
        public bool ReadyCalculation()
        {
            return true;
        }
        /// <summary>各要素の計算終了処理</summary>
        public bool CompleteCalculation()
        {
            bool bRet = true;
            foreach (McElement csElm in m_csElementList)
            {
                // The call precedes && bRet, so every element is completed even after a failure.
                bRet = ((McCmnElement)csElm).CompleteCalculation() && bRet;
            }
            return bRet;
        }
        /// <summary>各要素の計算中断処理</summary>
        public bool SuspendCalculation()
        {
            bool bRet = true;
            foreach (McElement csElm in m_csElementList)
            {
                // Same ordering: every element is suspended even if an earlier one fails.
                bRet = ((McCmnElement)csElm).SuspendCalculation() && bRet;
            }
            return bRet;
        }
        /// <summary>計算時刻を刻み時間だけ進める</summary>
        public void GainSimulationTime()
        {
            // Unlike Calculate, this adds the full delta with no cap at the target.
            m_csSimTime = m_csSimTime + m_csDltTime;
        }
        /// <summary>刻み時間を自動で変える（固定刻み）</summary>
        public void ChangeDeltaTimeAutomatically()
        {
        }
        /// <summary>各要素にシミュレーションデータコンテナを設定する</summary>
        public void SetSimDataContainer(HySSimulationDataContainer csDataContainer)
        {
            // Reaches only the elements in the current list, so the element list must be set
            // first.
            foreach (McElement csElm in m_csElementList)
            {
                ((McCmnElement)csElm).SetSimDataContainer(csDataContainer);
            }
        }
        /// <summary>各要素にシミュレーションIDを設定する</summary>
        public void SetSimulationID(HySIdentifier csSimulationID)
        {
            foreach (McElement csElm in m_csElementList)
            {
                ((McCmnElement)csElm).SetSimulationID(csSimulationID);
            }
        }
        /// <summary>状態を書き出す</summary>
        public bool FileOUT(HySDataRoot csData)
        {
            return true;
        }
        /// <summary>状態を読み込む</summary>
        public bool FileIN(HySDataRoot csData)
        {
            return true;
        }
        /// <summary>記憶する（要素はそれぞれ記憶する）</summary>
        public void Memorize()
        {
        }
        /// <summary>記憶した状態に戻す（要素はそれぞれ戻す）</summary>
        public void Remember()
        {
        }
    }
}
