/*
 * Simulates a simple dam reservoir as a calculation model. Each step sums the flow received on all
 * upstream links, limits the outflow by a flood cap and by a maximum rise per step, then updates
 * the stored volume. DataFusion sends the outflow and volume downstream. All state lives in mInf,
 * which SetProperty binds to m_csCalInfo. SetProperty must therefore run before Initialize,
 * Calculate or DataFusion, since those dereference mInf. Initialize seeds the outflow and clears
 * the volume. Calculate advances the state one step, and DataFusion publishes whatever Calculate
 * last stored.
 */
using System;
using PridaVia.Properties;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Tool;


namespace PridaVia
{
    /// <summary>
    /// 簡易ダムモデルクラス
    /// </summary>
    public class SimpleDamModel : McForecastModelBase
    {
        #region フィールド

        /// <summary>操作量</summary>
        private SimpleDamModelInfo mInf = null;
        #endregion
        #region メソッド
        #region パブリック
        /*================================*/

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SimpleDamModel() : base() { }


        #endregion
        #region プロテクト
        /*=======================================*/
        /// <summary>
        /// 受信可能な入力データパターンとマッチングチェック
        /// </summary>
        /// <param name="csErrorInf">エラー登録用情報</param>
        /// <param name="lInputDataNum">入力データ数</param>
        /// <param name="csInputCellData">入力データ配列</param>
        /// <returns>チェック結果(成功：True、失敗：False)</returns>
        protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData)
        {
            // Stays true unless some link has the wrong pattern, so one bad link fails the whole
            // check.
            bool bConnectionValidity = true;

            //受信数チェック&受信パターンのチェック
            if (lInputDataNum == 0)
            {
                // 受信データが存在しない旨エラー登録
                csErrorInf.AddCheckErrorData(GetID(), SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND, "No receive data.");
                // With no upstream link the model has no inflow, so this is a hard error rather
                // than a warning.
                return false;
            }
            else if(lInputDataNum >0)
            { 
                // The loop checks every link instead of stopping at the first mismatch, so each
                // bad link gets its own error entry naming its upstream element. A negative count
                // enters neither branch and returns true.
                for (long c = 0; c < lInputDataNum; c++)
                {
                    //ファクトリにてパターンは用意してある
                    if (!(csInputCellData[c].GetReceivePatternID()).Equals(SimpleDamModelDefine.IN_PATTERN_TOP))
                    {
                        // 受信不能データタイプである旨エラー登録
                        csErrorInf.AddCheckErrorData(GetID(), SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND,
                        "Unexpected receive data type. (Received from " + csInputCellData[c].GetUpperElementID().ToString() + ")");
                        bConnectionValidity = false;
                    }
                }
            }
            return bConnectionValidity;
        }


        /*=======================================*/
        /// <summary>
        /// 送信可能なデータパターンとマッチングチェック
        /// </summary>
        /// <param name="csErrorInf">エラー登録用情報</param>
        /// <param name="lOutputDataNum">出力データ数</param>
        /// <param name="csOutputCellData">出力データ配列</param>
        /// <returns>チェック結果(成功：True、失敗：False)</returns>
        protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
        {
            // Unlike the receive check, having no downstream link only adds a warning, and the
            // method still returns true.
            bool bConnectionValidity = true;

            //送信数チェック&送信パターンのチェック
            if (lOutputDataNum == 0)
            {
                // 送信先が存在しない旨警告登録
                csErrorInf.AddCheckWarningData(GetID(), SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND, "No send port.");
            }
            else if(lOutputDataNum >0)
            {
                // Each link must use the BottomOut pattern, whose two slots DataFusion fills. Any
                // other pattern is reported with its downstream element ID.
                for (long c = 0; c < lOutputDataNum; c++)
                {
                    //ファクトリにてパターンは用意してある
                    if (!(csOutputCellData[c].GetSendPatternID()).Equals(SimpleDamModelDefine.OUT_PATTERN_BOTTOM))
                    {
                        // 送信不能データタイプである旨エラー登録
                        csErrorInf.AddCheckErrorData(GetID(), SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND,
                        "Unexpected send data type. (Send To " + csOutputCellData[c].GetLowerElementID().ToString() + ")");
                        bConnectionValidity = false;
                    }
                }
            }
            return bConnectionValidity;
        }


        /*=======================================*/
        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="csInitialData">モデルIDと初期値パラメータの構造情報</param>
        /// <param name="lInputDataNum">データ配列の要素数</param>
        /// <param name="csInputCellData">データ配列(channelModelIFの配列)</param>
        /// <returns>True：成功、False：失敗</returns>
        protected override bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            //初期流量をファクトリーから取得し初期値として代入
            McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "Initialize", "<<Init>>");

            // If the data is not an McInitialInfo, the state is left unchanged and the method
            // still returns true.
            McInitialInfo csInitial = csInitialData as McInitialInfo;
            if (csInitial != null)
            {
                // Starts at 0 so that dV has a defined value before GetInfo is called.
                double dV = 0;
                
                csInitial.GetInfo("m_outflow", ref dV);
                // Seeds the previous-step outflow from "m_outflow" (10.0 by default in the
                // factory). The first Calculate limits its rise from this value.
                mInf.mQoutCurrent = dV;
                // Every run starts with an empty reservoir, whatever volume an earlier run left
                // behind.
                mInf.mVol = 0;
            }

            return true; 
        }


        /*=============================================*/
        /// <summary>
        /// 初期化処理 (オンライン時)
        /// </summary>
        /// <param name="csInitialData">モデルIDと初期値パラメータの構造情報</param>
        /// <param name="lInputDataNum">データ配列の要素数</param>
        /// <param name="csInputCellData">データ配列(channelModelIFの配列)</param>
        /// <returns>True：成功、False：失敗</returns>
        protected override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            return true;
        }


        /*==========================================*/
        /// <summary>
        /// 計算メソッド
        /// </summary>
        /// <param name="lInputDataNum">データ配列の要素数</param>
        /// <param name="csInputCellData">データ配列(channelModelIFの配列)</param>
        /// <returns>ステータスコード</returns>
        protected override long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {

            double dQin = 0;

            McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "Calculate", "<<Start>>");
            #region 投げるデータの吸い出し

            HySCellData csCellData = null;

            // Flows from all upstream links are added together. With no links, dQin stays 0.
            for (long c = 0; c < lInputDataNum; c++)
            {
                csInputCellData[c].SetCurrentTime(m_csSimTime);
                // Each link is set to the current simulation time before its cell is read. Slot 0
                // is the single flow slot declared for the TopIn pattern.
                csCellData = csInputCellData[c].GetInterpolatedCell(0);
                dQin += csInputCellData[c].Data(csCellData, 0);
            }

            #endregion
            //////////////モデルの実行部分////////////////////
            double dDeltaT = GetDeltaTime().TotalSec();

            // Saved before the volume term is added, so the volume balance below uses only the
            // real inflow.
            mInf.mQinNext = dQin;

            // Turns part of the stored volume into extra release. For example, with mVol = 6000
            // and dDeltaT = 600, this adds 6000/6000 = 1 to dQin.
            dQin = dQin + mInf.mVol/(dDeltaT* 10);
            
            
            // Caps the candidate outflow at mQflood. Any inflow above the cap stays in storage
            // through the balance below.
            if (dQin > mInf.mQflood)
            {
                mInf.mQoutNext = mInf.mQflood;
            }
            else
            {
                mInf.mQoutNext = dQin;
            }

            // Only an increase is limited, by mQmaxChangeRate per call. A drop in outflow is
            // applied in full.
            if(mInf.mQoutNext > mInf.mQoutCurrent + mInf.mQmaxChangeRate)
            {
                mInf.mQoutNext = mInf.mQoutCurrent + mInf.mQmaxChangeRate;
            }

            // For example, with inflow 100, candidate 101, mQflood 150, previous outflow 10 and
            // rate 60, the outflow becomes 70. The volume then grows by (100 − 70) × 600 = 18000.
            mInf.mVol += (mInf.mQinNext - mInf.mQoutNext) * dDeltaT;

            // Carries this step's outflow into the next step's rise limit, and into what
            // DataFusion sends.
            mInf.mQoutCurrent = mInf.mQoutNext;

            return 0;

        }
        //これをやっとけば後はファクトリに示したPatternに基づいてデータを渡してくれる

        /*================================================================================================*/
        protected override long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData)
        {
            long i;

            McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "DataFusion", "<<Start>>");

            HySCellData[] csOutCellD = null;

            for (i = 0; i < lOutputDataNum; i++)
            {
                // Every downstream link receives the same values. Slot 0 is outflow and slot 1 is
                // volume, matching the two-slot BottomOut characteristic.
                csOutCellD = csOutputCellData[i].PrepareSendCellD1();
                csOutCellD[0].m_dData[0] = mInf.mQoutCurrent;
                csOutCellD[0].m_dData[1] = mInf.mVol;
            }
            return 0;
        }


        /// <summary>
        /// モデルのプロパティ変更を行うメソッド
        /// </summary>
        /// <param name="csCellMdlPropertyInfo"></param>
        /// <returns></returns>
        public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "SetProperty", "<<Init>>");
            // Binds the shared state that every other method uses. This cast throws if m_csCalInfo
            // is not a SimpleDamModelInfo.
            mInf = (SimpleDamModelInfo)m_csCalInfo;

            McCellModelPropertyInfo csInfo = csCellMdlPropertyInfo as McCellModelPropertyInfo;
            if (csInfo != null)
            {
                // The step time (600 s by default in the factory) becomes the model time step.
                m_csDltTime = new HySTime(csInfo.GetStepTime());

                // The keys must match the names the factory registers. If the data is not an
                // McCellModelPropertyInfo, both limits keep their current values.
                csInfo.GetInfo("mQflood", ref mInf.mQflood);
                csInfo.GetInfo("mQmaxChangeRate", ref mInf.mQmaxChangeRate);
            }

            return true;
        }


        /// <summary>
        /// モデルのプロパティ変更を行うメソッド(オンライン時)
        /// </summary>
        /// <param name="csCellMdlPropertyInfo"></param>
        /// <returns></returns>
        public override bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            return true;
        }


        #endregion
        #endregion
    }
}
