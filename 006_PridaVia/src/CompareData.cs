/*
 * Compares two inputs connected on the INPUT_1 and INPUT_2 receive patterns and sends their
 * difference and their ratio downstream. SetProperty must run first, because it binds mInf to the
 * framework's m_csCalInfo and reads the step time. Initialize then allocates the two-slot result
 * array and runs Calculate once, so results exist before the first send. On each step, Calculate
 * reads the current value of each input and stores the two results in mInf.m_data. DataFusion
 * copies those two values into the first cell of every send port. CompareDataInfo carries the
 * results and can be cloned and copied through the McCalInfo members.
 */
using System;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace PridaVia
{
    public class CompareData : McForecastModelBase
    {
        public CompareData()
        {
        }

        /// <summary>
        /// Calculation state used by every method. It stays null until SetProperty casts
        /// m_csCalInfo into it, so all other methods depend on SetProperty having run.
        /// </summary>
        CompareDataInfo mInf = null;

        protected override bool Initialize(ref CommonMP.BELVOLOR.Interface.Data.McPropertyInfoRoot csInitialData, long lInputDataNum, ref CommonMP.BELVOLOR.Interface.Data.McReceiveCellDataIF[] csInputCellData)
        {
            McLog.DebugOut(m_csSimTime, GetID(), base.GetType().ToString(), "Initialize", "<<Init>>");

            // Slot 0 holds the difference and slot 1 the ratio, which is the order in which
            // DataFusion sends them.
            mInf.m_data = new double[2];

            // Computing once here fills the results from the initial input values, so a send
            // before the first step carries real values instead of the zeros of the new array.
            this.Calculate(lInputDataNum, ref csInputCellData);

            return true;
        }

        protected override bool OnlineInitialize(ref CommonMP.BELVOLOR.Interface.Data.McPropertyInfoRoot csInitialData, long lInputDataNum, ref CommonMP.BELVOLOR.Interface.Data.McReceiveCellDataIF[] csInputCellData)
        {
            return true;
        }

        protected override bool ReceiveConnectionCheck(ref CommonMP.BELVOLOR.Interface.Data.McStructErrorInfo csErrorInf, long lInputDataNum, CommonMP.BELVOLOR.Interface.Data.McReceiveCellDataIF[] csInputCellData)
        {
            bool bRet = true;
            // Each flag records that its pattern has been seen once, so a second connection on the
            // same pattern is reported as an error.
            bool bInput1 = false, bInput2 = false;

            // Having no connections at all is an error. A negative count matches neither branch
            // and returns true.
            if (lInputDataNum == 0)
            {
                csErrorInf.AddCheckErrorData(GetID(), ToolDefine.COMPARE_DATA_KIND, "No receive data.");
                bRet = false;
            }
            else if (lInputDataNum > 0)
            {
                // Every connection is checked and each error is recorded before returning; the
                // loop does not stop at the first error.
                for (long i = 0; i < lInputDataNum; i++)
                {
                    if (csInputCellData[i].GetReceivePatternID().Equals(ToolDefine.INPUT_1))
                    {
                        if (!bInput1)
                        {
                            bInput1 = true;
                        }
                        else
                        {
                            csErrorInf.AddCheckErrorData(GetID(), ToolDefine.COMPARE_DATA_KIND, "[Input1] receive connects are too many. (Received from " + csInputCellData[i].GetUpperElementID() + ")");
                            bRet = false;
                        }
                    }
                    else if (csInputCellData[i].GetReceivePatternID().Equals(ToolDefine.INPUT_2))
                    {
                        if (!bInput2)
                        {
                            bInput2 = true;
                        }
                        else
                        {
                            csErrorInf.AddCheckErrorData(GetID(), ToolDefine.COMPARE_DATA_KIND, "[Input2] receive connects are too many. (Received from " + csInputCellData[i].GetUpperElementID() + ")");
                            bRet = false;
                        }
                    }
                    else
                    {
                        // Any pattern other than the two inputs is rejected; otherwise Calculate's
                        // else branch would read it as input 2.
                        csErrorInf.AddCheckErrorData(GetID(), ToolDefine.DIVISION_POINT_KIND, "Unexpected receive data type. (Received from " + csInputCellData[i].GetUpperElementID() + ")");
                        bRet = false;
                    }
                }
            }

            return bRet;
        }

        protected override bool SendConnectionCheck(ref CommonMP.BELVOLOR.Interface.Data.McStructErrorInfo csErrorInf, long lOutputDataNum, CommonMP.BELVOLOR.Interface.Data.McSendCellDataIF[] csOutputCellData)
        {
            bool bRet = true;

            // Having no send port is only a warning and leaves bRet true; the loop below then runs
            // zero times.
            if (lOutputDataNum == 0)
            {
                csErrorInf.AddCheckWarningData(GetID(), ToolDefine.DIVISION_POINT_KIND, "No send port.");
            }

            for (long i = 0; i < lOutputDataNum; i++)
            {
                // Only the ANY send pattern is accepted, and a match needs no action.
                if (csOutputCellData[i].GetSendPatternID().Equals(ToolDefine.IN_OUT_PATTERN_ANY))
                {
                }
                else
                {
                    csErrorInf.AddCheckErrorData(GetID(), ToolDefine.DIVISION_POINT_KIND, "Unexpected send data type. (Send to " + csOutputCellData[i].GetLowerElementID() + ")");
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

            // An input with no connection keeps 0. With only INPUT_1 connected, the difference
            // equals input 1 and the ratio takes the zero-divisor path below.
            double input1 = 0;
            double input2 = 0;
            for (long i = 0; i < lInputDataNum; i++)
            {
                // Takes the first interpolated cell of the received series; Data(cCell, 0) then
                // reads its first value.
                cCell = csInputCellData[i].GetInterpolatedCell(0);
                if (csInputCellData[i].GetReceivePatternID().Equals(ToolDefine.INPUT_1))
                {
                    // Any pattern other than INPUT_1 is read as input 2. If several connections
                    // share a pattern, the last one in the array wins.
                    input1 = csInputCellData[i].Data(cCell, 0);
                }
                else
                {
                    input2 = csInputCellData[i].Data(cCell, 0);
                }
            }

            // For input1 = 5 and input2 = 2, this stores a difference of 3, and the ratio below
            // stores 2.5.
            mInf.m_data[0] = input1 - input2;

            //0の場合は誤差を加えることで，処理をする
            if (input2 != 0)
            {
                mInf.m_data[1] = input1 / input2;
            }
            else
            {
                // Shifting the divisor by -0.0000001 keeps the result finite but large and of
                // opposite sign. For example, input1 = 5 gives -50000000, and input1 = 0 gives 0
                // instead of NaN.
                mInf.m_data[1] = input1 / (input2 - 0.00000010);
            }

            return 0;
        }

        protected override long DataFusion(long lOutputDataNum, ref CommonMP.BELVOLOR.Interface.Data.McSendCellDataIF[] csOutputCellData)
        {
            HySCellData[] cSndCell=null;

            McLog.DebugOut(m_csSimTime, GetID(), base.GetType().ToString(), "DataFusion", "<<Start>>");

            // Both values go into the first cell of each send port: the difference in element 0
            // and the ratio in element 1.
            for (long i = 0; i < m_lOutputDataNum; i++)
            {
                cSndCell = csOutputCellData[i].PrepareSendCellD1();
                cSndCell[0].m_dData[0] = mInf.m_data[0];
                cSndCell[0].m_dData[1] = mInf.m_data[1];
            }

            return 0;
        }


        public override bool SetProperty(CommonMP.BELVOLOR.Interface.Data.McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            McLog.DebugOut(m_csSimTime, GetID(), base.GetType().ToString(), "SetProperty", "<<Init>>");

            // Binds mInf to the framework-held calculation info. The cast throws if m_csCalInfo is
            // not a CompareDataInfo.
            mInf = (CompareDataInfo)m_csCalInfo;

            // Only the core McCellModelPropertyInfo type supplies the step time; any other
            // implementation leaves m_csDltTime unchanged.
            CommonMP.BELVOLOR.CoreImpl.Data.McCellModelPropertyInfo ph = csCellMdlPropertyInfo as CommonMP.BELVOLOR.CoreImpl.Data.McCellModelPropertyInfo;
            if (ph != null)
            {
                m_csDltTime = new HySTime(ph.GetStepTime());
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
    /// Holds the two results between Calculate and DataFusion. As an McCalInfo, it is duplicated
    /// through Clone and CopyInfo.
    /// </summary>
    [Serializable]
    class CompareDataInfo : CommonMP.BELVOLOR.Interface.Data.McCalInfo
    {
        public double[] m_data = new double[2];

        public override CommonMP.BELVOLOR.Interface.Data.McCalInfo Clone()
        {
            // Fills a new instance through CopyInfo, so the clone gets its own result array.
            CompareDataInfo CalInfo = new CompareDataInfo();

            CalInfo.CopyInfo(this);
            return CalInfo;
        }

        public override bool CopyInfo(CommonMP.BELVOLOR.Interface.Data.McCalInfo csOrgInfo)
        {
            CompareDataInfo csCalObj = (CompareDataInfo)csOrgInfo;

            // Copies element by element into this object's own array, so both arrays need at least
            // two slots. A source of another McCalInfo type makes the cast above throw.
            for (int i = 0; i < 2; i++)
            {
                m_data[i] = csCalObj.m_data[i];
            }
            return true;
        }
    }
}
