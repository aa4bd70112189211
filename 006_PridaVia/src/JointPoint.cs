/*
 * Combines any number of inputs that report per-second, per-minute, per-hour or per-day values
 * into one running total, which is released each time a window of m_dStepTime seconds ends.
 * SetProperty must run first to bind mInf and read the step length and window length. Initialize
 * then finds the coarsest rate among the inputs and gives each input a factor that scales it to
 * that rate. Each Calculate adds the scaled inputs to m_dStepTotal. When a step crosses the window
 * boundary, it splits that step's values between the finished window (m_dStepOutput) and the next
 * one. DataFusion sends the finished window's total in three forms on every send port.
 */
using System;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace PridaVia
{
    public class JointPoint : McForecastModelBase
    {
        public JointPoint()
        {
        }

        /// <summary>
        /// Calculation state used by every method; it is null until SetProperty assigns it.
        /// </summary>
        JointPointInfo mInf = null;

        protected override bool Initialize(ref CommonMP.BELVOLOR.Interface.Data.McPropertyInfoRoot csInitialData, long lInputDataNum, ref CommonMP.BELVOLOR.Interface.Data.McReceiveCellDataIF[] csInputCellData)
        {
            McLog.DebugOut(m_csSimTime, GetID(), base.GetType().ToString(), "Initialize", "<<Init>>");

            // The first window starts at the current simulation time, so the first boundary falls
            // m_dStepTime seconds later.
            mInf.m_dLastDataTime = m_csSimTime.TotalSec();
            mInf.m_dStepOutput = 0;
            mInf.m_dStepTotal = 0;

            HySCellData frCell = null;
            // m_lDataKind ends as the coarsest input rate: 0 per-second, 1 per-minute, 2 per-hour
            // and 3 per-day. Each branch only raises the value, so input order does not matter.
            // For example, per-second and per-hour inputs together give 2.
            mInf.m_lDataKind = 0;
            for (long i = 0; i < lInputDataNum; i++)
            {
                frCell = csInputCellData[i].GetInterpolatedCell(0);
                if (csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎秒データ")))
                {
                }
                else if (csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎分データ")))
                {
                    if (mInf.m_lDataKind < 1) mInf.m_lDataKind = 1;
                }
                else if (csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎時データ")))
                {
                    if (mInf.m_lDataKind < 2) mInf.m_lDataKind = 2;
                }
                else if (csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎日データ")))
                {
                    if (mInf.m_lDataKind < 3) mInf.m_lDataKind = 3;
                }
            }

            //時間ステップに応じて係数を定義する
            mInf.m_dK = new double[lInputDataNum];
            for (long i = 0; i < lInputDataNum; i++)
            {
                // Every factor starts at 1. An input already at the coarsest rate keeps that
                // value, as does one whose pattern is outside the four.
                mInf.m_dK[i] = 1.0;
                if(csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎秒データ")))
                {
                    // Factors multiply the steps between rates. With m_lDataKind 2, a per-second
                    // input gets 60 × 60 = 3600 and a per-minute input gets 60.
                    if (mInf.m_lDataKind > 0) mInf.m_dK[i] *= 60;
                    if (mInf.m_lDataKind > 1) mInf.m_dK[i] *= 60;
                    if (mInf.m_lDataKind > 2) mInf.m_dK[i] *= 24;
                }
                else if (csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎分データ")))
                {
                    if (mInf.m_lDataKind > 1) mInf.m_dK[i] *= 60;
                    if (mInf.m_lDataKind > 2) mInf.m_dK[i] *= 24;
                }
                else if (csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎時データ")))
                {
                    if (mInf.m_lDataKind > 2) mInf.m_dK[i] *= 24;
                }
                else if (csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎日データ")))
                {
                }
            }

            return true;
        }

        protected override bool OnlineInitialize(ref CommonMP.BELVOLOR.Interface.Data.McPropertyInfoRoot csInitialData, long lInputDataNum, ref CommonMP.BELVOLOR.Interface.Data.McReceiveCellDataIF[] csInputCellData)
        {
            return true;
        }

        protected override bool ReceiveConnectionCheck(ref CommonMP.BELVOLOR.Interface.Data.McStructErrorInfo csErrorInf, long lInputDataNum, CommonMP.BELVOLOR.Interface.Data.McReceiveCellDataIF[] csInputCellData)
        {
            bool bRet = true;

            // Zero inputs pass this check; Calculate then adds nothing, and each window releases
            // 0.
            if (lInputDataNum > 0)
            {
                for (long i = 0; i < lInputDataNum; i++)
                {
                    // Each input must use one of the four rate patterns that Initialize can scale.
                    // Any other pattern is recorded as an error, and every input is checked.
                    if(!(csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎秒データ")))
                        &&!(csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎分データ")))
                        &&!(csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎時データ")))
                        &&!(csInputCellData[i].GetReceivePatternID().Equals(new HySID("毎日データ"))))
                    {
                        csErrorInf.AddCheckErrorData(GetID(), ToolDefine.JOINT_POINT_KIND, "Unexpected receive data type. (Received from " + csInputCellData[i].GetUpperElementID() + ")");
                        bRet = false;
                    }
                }
            }

            return bRet;
        }

        protected override bool SendConnectionCheck(ref CommonMP.BELVOLOR.Interface.Data.McStructErrorInfo csErrorInf, long lOutputDataNum, CommonMP.BELVOLOR.Interface.Data.McSendCellDataIF[] csOutputCellData)
        {
            bool bRet = true;

            // Having no send port is only a warning and leaves bRet true.
            if (lOutputDataNum == 0)
            {
                csErrorInf.AddCheckWarningData(GetID(), ToolDefine.JOINT_POINT_KIND, "No send port.");
            }

            for (long i = 0; i < lOutputDataNum; i++)
            {
                // Only the ANY send pattern is accepted.
                if (csOutputCellData[i].GetSendPatternID().Equals(ToolDefine.IN_OUT_PATTERN_ANY))
                {
                }
                else
                {
                    csErrorInf.AddCheckErrorData(GetID(), ToolDefine.JOINT_POINT_KIND, "Unexpected send data type. (Send To " + csOutputCellData[i].GetLowerElementID() + ")");
                    bRet = false;
                }
            }

            return bRet;
        }

        protected override long Calculate(long lInputDataNum, ref CommonMP.BELVOLOR.Interface.Data.McReceiveCellDataIF[] csInputCellData)
        {
            HySCellData cCell;

            McLog.DebugOut(m_csSimTime, GetID(), base.GetType().ToString(), "Calculate", "<<Start>>");

            cCell = null;

            // Step length in seconds, taken from the property's step time in SetProperty.
            double dt = m_csDltTime.TotalSec();
            double dayRatio;

            // The window ends when this step's end reaches m_dLastDataTime + m_dStepTime. For
            // example, with a 3600 s window starting at 0 and 600 s steps, the step starting at
            // 3000 ends exactly at 3600 and closes the window.
            if (m_csSimTime.TotalSec() + dt >= mInf.m_dLastDataTime + mInf.m_dStepTime)
            {
                // dayRatio is the share of the step that lies past the boundary: the step end minus
                // the boundary, divided by the step length. For example, with a boundary at 3600 and
                // a 600 s step ending at 3660, the ratio is 60/600 = 0.1.
                dayRatio = (m_csSimTime.TotalSec() + dt
                        - mInf.m_dLastDataTime - mInf.m_dStepTime) / dt;
                // A ratio above 1 would mean the step began past the boundary, so the step
                // returns -1 for that inconsistent timing.
                if (dayRatio > 1.0)
                {
                    return -1;
                }

                // The finished window's output starts from everything gathered so far, and the
                // next window's total restarts from 0 before this step's values are split.
                mInf.m_dStepOutput = mInf.m_dStepTotal;
                mInf.m_dStepTotal = 0;
                for (long i = 0; i < lInputDataNum; i++)
                {
                    cCell = csInputCellData[i].GetInterpolatedCell(0);
                    // Each input's scaled value is split: the share before the boundary, 1 -
                    // dayRatio, goes into the finished window, and the rest opens the next one.
                    // With dayRatio 0.1 and a scaled value of 50, that is 45 and 5; in the 3000 s
                    // example, dayRatio is 0, so all of it goes to the output.
                    mInf.m_dStepOutput += (1.0 - dayRatio) * csInputCellData[i].Data(cCell, 0) * mInf.m_dK[i];
                    mInf.m_dStepTotal += dayRatio * csInputCellData[i].Data(cCell, 0) * mInf.m_dK[i];
                }
                // The boundary advances by exactly one window length per step, whatever the value
                // of dt.
                mInf.m_dLastDataTime += mInf.m_dStepTime;
            }
            else
            {
                // Inside a window, each step adds the full scaled value of every input, once per
                // step and not weighted by dt.
                for (long i = 0; i < lInputDataNum; i++)
                {
                    cCell = csInputCellData[i].GetInterpolatedCell(0);
                    mInf.m_dStepTotal += csInputCellData[i].Data(cCell, 0) * mInf.m_dK[i];
                }
            }

            return 0;
        }

        protected override long DataFusion(long lOutputDataNum, ref CommonMP.BELVOLOR.Interface.Data.McSendCellDataIF[] csOutputCellData)
        {
            HySCellData[] cSndCell=null;

            McLog.DebugOut(m_csSimTime, GetID(), base.GetType().ToString(), "DataFusion", "<<Start>>");

            // Every send port gets the same three values in its first cell.
            for (long i = 0; i < lOutputDataNum; i++)
            {
                cSndCell = csOutputCellData[i].PrepareSendCellD1();

                // Element 0 spreads the window output over the window and takes one step's share.
                // Element 1 multiplies the output by the step length, and element 2 carries the
                // window length. For example, an output of 120 with a 3600 s window and 600 s step
                // sends 20, 72000 and 3600. These values repeat on every step until the next
                // boundary.
                cSndCell[0].m_dData[0] = mInf.m_dStepOutput / mInf.m_dStepTime * m_csDltTime.TotalSec();
                cSndCell[0].m_dData[1] = mInf.m_dStepOutput * m_csDltTime.TotalSec();
                cSndCell[0].m_dData[2] = mInf.m_dStepTime;

            }

            return 0;
        }


        public override bool SetProperty(CommonMP.BELVOLOR.Interface.Data.McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            McLog.DebugOut(m_csSimTime, GetID(), base.GetType().ToString(), "SetProperty", "<<Init>>");

            // Binds mInf to the framework-held calculation info. The cast throws if m_csCalInfo is
            // not a JointPointInfo.
            mInf = (JointPointInfo)m_csCalInfo;

            double dStepTime=0.0;
            // If the property is not the core McCellModelPropertyInfo type, neither the step
            // length nor the window length is read.
            CommonMP.BELVOLOR.CoreImpl.Data.McCellModelPropertyInfo ph = csCellMdlPropertyInfo as CommonMP.BELVOLOR.CoreImpl.Data.McCellModelPropertyInfo;
            if (ph != null)
            {
                m_csDltTime = new HySTime(ph.GetStepTime());
                // If GetInfo does not find the key, dStepTime keeps its 0.0 and the window length
                // becomes 0.
                ph.GetInfo("m_dStepTime", ref dStepTime);
                mInf.m_dStepTime = dStepTime;
            }

            return true;
        }

        public override bool SetOnlineProperty(CommonMP.BELVOLOR.Interface.Data.McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            // Online property changes are accepted without changing any state.
            CommonMP.BELVOLOR.CoreImpl.Data.McCellModelPropertyInfo ph = csCellMdlPropertyInfo as CommonMP.BELVOLOR.CoreImpl.Data.McCellModelPropertyInfo;
            if (ph != null)
            {
            }

            return true;
        }

    }

    /// <summary>
    /// State kept between steps. As an McCalInfo, it is duplicated through Clone and CopyInfo.
    /// </summary>
    [Serializable]
    class JointPointInfo : CommonMP.BELVOLOR.Interface.Data.McCalInfo
    {
        //単位は秒
        public double m_dStepTime = 0;			//更新間隔
        /// <summary>
        /// Start of the current window in simulation seconds; the window boundary is this value
        /// plus m_dStepTime.
        /// </summary>
        public double m_dLastDataTime;
        public double m_dStepTotal = 0;			//更新間隔内のたまった値
        /// <summary>
        /// One factor per input, in receive order. Initialize builds it and Calculate reads it, so
        /// its length must match the input count.
        /// </summary>
        public double[] m_dK;
        public double m_dStepOutput = 0;			//更新間隔内のたまった値
        public long m_lStepCount = 0;

        public bool m_bFusion = false;
        /// <summary>
        /// Coarsest input rate, from 0 for per-second to 3 for per-day.
        /// </summary>
        public long m_lDataKind = 0;

        public override CommonMP.BELVOLOR.Interface.Data.McCalInfo Clone()
        {
            // Fills a new instance through CopyInfo.
            JointPointInfo CalInfo = new JointPointInfo();

            CalInfo.CopyInfo(this);
            return CalInfo;
        }

        public override bool CopyInfo(CommonMP.BELVOLOR.Interface.Data.McCalInfo csOrgInfo)
        {
            JointPointInfo csCalObj = (JointPointInfo)csOrgInfo;

            m_dStepTime = csCalObj.m_dStepTime;
            m_bFusion = csCalObj.m_bFusion;
            m_dLastDataTime = csCalObj.m_dLastDataTime;
            m_dStepTotal = csCalObj.m_dStepTotal;
            m_lStepCount = csCalObj.m_lStepCount;
            m_dStepOutput = csCalObj.m_dStepOutput;
            m_lDataKind = csCalObj.m_lDataKind;
            // The factors go into a new array, so a copy never shares the source's array; a null
            // source leaves m_dK null.
            m_dK = null;
            if (csCalObj.m_dK != null)
            {
                m_dK = new double[csCalObj.m_dK.Length];
                for (int i = 0; i < csCalObj.m_dK.Length; i++)
                {
                    m_dK[i] = csCalObj.m_dK[i];
                }
            }

            return true;
        }
    }
}
