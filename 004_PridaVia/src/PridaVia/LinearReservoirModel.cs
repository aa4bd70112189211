/*
 * Implements a linear reservoir as a framework model, where storage S and outflow Q are tied by S
 * = kQ. LinearReservoirModelCalInfo holds the state (k, time step, storage, outflow) and can be
 * cloned. SetProperty must run before the other steps, because it binds mInf to the inherited
 * calculation info and loads dt and k. Initialize then loads the initial storage and derives the
 * outflow. Each Calculate advances storage by one step from inflows summed over all receive ports,
 * and DataFusion writes outflow and storage to every send port. The connection checks require each
 * input to use the TopIn pattern and each output the BottomOut pattern.
 */
using System;

using CommonMP.HYSSOP.CoreImpl.HSData;

using CommonMP.HYSSOP.Interface.HSData;

using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.BELVOLOR.CoreImpl.Data;

using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;

namespace PridaVia{

    /// <summary>
    /// McCalInfo の仕様
    /// </summary>
    [Serializable()]
    public class LinearReservoirModelCalInfo : McCalInfo{

        /// <summary>
        /// Time constant in seconds. Outflow is storage divided by this, so a zero gives infinite
        /// or NaN doubles rather than an exception.
        /// </summary>
        public Double m_k; // S = kQ の係数 k [sec]
        /// <summary>
        /// Step length in seconds, copied from the property's step time in SetProperty.
        /// </summary>
        public Double m_dt; // 計算時間間隔[sec]
        /// <summary>
        /// Carried from step to step; set from the initial info and rewritten by each Calculate.
        /// </summary>
        public Double m_storage; // 貯留量
        /// <summary>
        /// Recomputed as storage / k after Initialize and Calculate, and sent as data index 0.
        /// </summary>
        public Double m_outflow; // 流出量

        /// <summary>
        /// 情報のコピー
        /// </summary>
        /// <returns></returns>
        override public McCalInfo Clone(){
            LinearReservoirModelCalInfo cs;

            // Builds a fresh instance and copies all four double fields into it through CopyInfo,
            // so the clone holds its own values.
            cs = new LinearReservoirModelCalInfo();
            cs.CopyInfo(this);
            return cs;
        }
        /// <summary>
        /// 指定された情報のコピー
        /// </summary>
        /// <param name="csOrgInfo">複写元情報</param>
        /// <returns>処理結果．成功した場合true．</returns>
        override public Boolean CopyInfo(McCalInfo csOrgInfo){
            LinearReservoirModelCalInfo orgInfo;

            // The cast throws InvalidCastException if the source is another McCalInfo type, so
            // copies only work between instances of this class.
            orgInfo = (LinearReservoirModelCalInfo)csOrgInfo;
            m_k = orgInfo.m_k;
            m_dt = orgInfo.m_dt;
            m_storage = orgInfo.m_storage;
            m_outflow = orgInfo.m_outflow;

            // Returns true whenever the copy completes; a wrong source type surfaces only as the
            // cast exception.
            return true;
        }
    }


    /// <summary>
    /// 線形貯留型モデルクラス
    /// </summary>
    public class LinearReservoirModel : McForecastModelBase{

        /// <summary>計算時情報</summary>
        private LinearReservoirModelCalInfo mInf = null;

        /// <summary>
        /// 受信側の接続チェック
        /// </summary>
        /// <param name="csErrorInf">エラー情報</param>
        /// <param name="lInputDataNum">受信用の情報伝達用のデータ数</param>
        /// <param name="csInputCellData">受信用の情報伝達用のデータクラス</param>
        /// <returns>処理結果．接続に誤りがある場合false．</returns>
        protected override Boolean ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, Int64 lInputDataNum, McReceiveCellDataIF[] csInputCellData){
            Boolean bRtn = true;

            // A model with no receive connection fails the check with an error.
            if (lInputDataNum == 0){
                csErrorInf.AddCheckErrorData(GetID(), LinearReservoirModelDefine.MODEL_KIND, "No receive data.");
                bRtn = false;
            }else{
                // Every connection is checked and errors accumulate, so one bad port does not hide
                // later ones; any port not using TopIn makes the result false.
                for (Int64 i = 0; i < lInputDataNum; i++){
                    if (csInputCellData[i].GetReceivePatternID().Equals(LinearReservoirModelDefine.IN_PATTERN_TOP) == false){
                        csErrorInf.AddCheckErrorData(GetID(), LinearReservoirModelDefine.MODEL_KIND,
                            "Unexpected receive data type. (Received from " + csInputCellData[i].GetUpperElementID().ToString() + ")");
                        bRtn = false;
                    }
                }
            }
            return bRtn;
        }

        /// <summary>
        /// 送信側の接続チェック
        /// </summary>
        /// <param name="csErrorInf">エラー情報</param>
        /// <param name="lOutputDataNum">送信用の情報伝達用のデータ数</param>
        /// <param name="csOutputCellData">送信用の情報伝達用のデータクラス</param>
        /// <returns>処理結果．接続に誤りがある場合false．</returns>
        protected override Boolean SendConnectionCheck(ref McStructErrorInfo csErrorInf, Int64 lOutputDataNum, McSendCellDataIF[] csOutputCellData){
            Boolean bRtn = true;

            // Having no send port is only a warning and leaves bRtn true, so the model can run
            // with nothing downstream; each port that exists must use BottomOut.
            if (lOutputDataNum == 0){
                csErrorInf.AddCheckWarningData(GetID(), LinearReservoirModelDefine.MODEL_KIND, "No send port.");
            }else{
                for (Int64 i = 0; i < lOutputDataNum; i++){
                    if (csOutputCellData[i].GetSendPatternID().Equals(LinearReservoirModelDefine.OUT_PATTERN_BOTTOM) == false){
                        csErrorInf.AddCheckErrorData(GetID(), LinearReservoirModelDefine.MODEL_KIND,
                            "Unexpected send data type. (Send To " + csOutputCellData[i].GetLowerElementID().ToString() + ")");
                        bRtn = false;
                    }
                }
            }
            return bRtn;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="csInitialData">モデル初期時情報を格納したクラス．
        ///  モデル作成時に登録したMcInitialInfoクラスのインスタンスが格納されている．
        ///  この属性は初期化処理実行直前に値が格納されているの情報．解放は，呼び出し側で処理する．</param>
        /// <param name="lInputDataNum">受信用の情報伝達用のデータ数</param>
        /// <param name="csInputCellData">受信用の情報伝達用のデータクラス．
        ///  このメソッドが実行される前に，１ステップ分のデータが格納されている．</param>
        /// <returns>処理結果</returns>
        protected override Boolean Initialize(ref McPropertyInfoRoot csInitialData,Int64 lInputDataNum, ref McReceiveCellDataIF[] csInputCellData){
            // test message
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), 
                "Initialize", "<<Init>>");

            // 初期貯留量の設定
            McInitialInfo Info = csInitialData as McInitialInfo;
            // When csInitialData is not an McInitialInfo, the as-cast yields null, storage and
            // outflow stay as they were, and true is still returned.
            if (Info != null){
                // mInf must already be bound by SetProperty, or this throws
                // NullReferenceException.
                Info.GetInfo("m_storage", ref mInf.m_storage);
                // Makes the outflow consistent with S = kQ from the start. With the factory
                // defaults, 10 m3 / 3600 s gives about 0.00278 m3/s.
                mInf.m_outflow = mInf.m_storage / mInf.m_k;
            }
            
            return true;
        }
        /// <summary>
        /// 準備メソッド：オンライン計算用の初期化処理
        /// </summary>
        /// <param name="csInitialData">モデル初期時情報を格納したクラス．
        /// この属性は初期化処理実行直前に値が格納されているの情報．解放は，呼び出し側で処理する．</param>
        /// <param name="lInputDataNum">受信用の情報伝達用のデータ数</param>
        /// <param name="csInputCellData">受信用の情報伝達用のデータクラス．
        ///  このメソッドが実行される前に，１ステップ分のデータが格納されている．</param>
        /// <returns>処理結果</returns>
        protected override bool OnlineInitialize(
            ref McPropertyInfoRoot csInitialData,
            Int64 lInputDataNum, 
            ref McReceiveCellDataIF[] csInputCellData){
            return true;
        }

        /// <summary>
        /// 計算処理メソッド
        /// </summary>
        /// <param name="lInputDataNum">受信用の情報伝達用のデータ数</param>
        /// <param name="csInputCellData">受信用の情報伝達用のデータクラス．
        ///  このメソッドが実行される前に，１ステップ分のデータが格納されている．</param>
        /// <returns>処理結果</returns>
        protected override Int64 Calculate(Int64 lInputDataNum, ref McReceiveCellDataIF[] csInputCellData){
            //***** 計算結果
            Double[] q1 = new Double[1];  // 上流端の流入量（計算ステップ始端）
            Double[] q2 = new Double[1];  // 上流端の流入量（計算ステップ終端）
            // Inflows are summed across all receive ports. With no ports, both sums stay 0 and the
            // storage simply drains.
            double sumq1 = 0.0; // 計算ステップ始端での流入量の合計（貯留量の計算用）
            double sumq2 = 0.0; // 計算ステップ終端での流入量の合計（貯留量の計算用）

            // test message
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(),
                "Calculate", "<<Start>>");

            // データ受信処理クラス
            HySCellData csCellD = null; 
    
            // For each port the receive time is moved to the step start, then to the step end
            // (simulation time plus step width). At each point, data index 0 of the interpolated
            // cell, the flow, is read.
            for (Int64 i=0; i<lInputDataNum; i++) {
                // 現時刻の流入量の決定
                csInputCellData[i].SetCurrentTime(m_csSimTime);
                csCellD = csInputCellData[i].GetInterpolatedCell(0);
                q1[0] = csInputCellData[i].Data(csCellD, 0);
                sumq1 = sumq1 + q1[0];

                // 計算ステップ終端の流入量の決定
                csInputCellData[i].SetCurrentTime(m_csSimTime + m_csDltTime);
                csCellD = csInputCellData[i].GetInterpolatedCell(0);
                q2[0] = csInputCellData[i].Data(csCellD, 0);
                sumq2 = sumq2 + q2[0];
            }

            // 貯留量の更新
            mInf.m_storage = (sumq1 + sumq2) / 2 + mInf.m_storage * (1 / (mInf.m_dt) - 1 / (2 * mInf.m_k));
            // Together with the line above, this solves the trapezoidal form of dS/dt = I − S/k:
            // S2(1/dt + 1/(2k)) = (I1+I2)/2 + S1(1/dt − 1/(2k)). Example with dt = 10, k = 3600,
            // S1 = 10 and no inflow: 10 × (0.1 − 0.000139) / (0.1 + 0.000139) ≈ 9.972 m3, so the
            // outflow becomes about 0.00277 m3/s.
            mInf.m_storage = mInf.m_storage / (1/(mInf.m_dt) + 1/ (2 * mInf.m_k));

            // 流出量の更新
            mInf.m_outflow = mInf.m_storage / mInf.m_k;

            return 0;
        }

        /// <summary>
        /// 実行時計算処理
        /// </summary>
        /// <param name="lOutputDataNum">送信用の情報伝達用のデータ数</param>
        /// <param name="csOutputCellData">送信用の情報伝達用のデータクラス</param>
        /// <returns>処理結果</returns>
        protected override Int64 DataFusion(Int64 lOutputDataNum, ref McSendCellDataIF[] csOutputCellData){
            //***** 処理変数
            HySCellData[] csOutCellD = null;  // 送信用セルデータ

            // test message
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(),
                "DataFusion", "<<Start>>");

            // 送信データ作成処理
            // 下流端の流出量と貯留量を入れて、送出する
            for (Int64 i = 0; i < lOutputDataNum; i++){
                // Each send port gets its own cell buffer from PrepareSendCellD1, but all ports
                // receive the same outflow and storage.
                csOutCellD = csOutputCellData[i].PrepareSendCellD1();
                // Index 0 is flow and index 1 is storage, matching the two data kinds the factory
                // declares for the BottomOut pattern.
                csOutCellD[0].m_dData[0] = mInf.m_outflow;
                csOutCellD[0].m_dData[1] = mInf.m_storage;
            }
            return 0;
        }

        /// <summary>
        /// モデル性質情報の設定メソッド
        /// </summary>
        /// <param name="csCellMdlPropertyInfo">モデル入力情報クラス．
        ///  モデル作成がシリアルな場合はMcCellModelPropertyInfo．</param>
        /// <returns>処理結果</returns>
        public override Boolean SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo){
            // test message
            McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(),"SetProperty", "<<Init>>");

            // 計算用情報クラスの参照を保持
            mInf = (LinearReservoirModelCalInfo)m_csCalInfo; 
            // mInf aliases the inherited m_csCalInfo rather than copying it, so all later updates
            // land in that object. The cast above throws if that object is not a
            // LinearReservoirModelCalInfo.
            McCellModelPropertyInfo tmpInf = csCellMdlPropertyInfo as McCellModelPropertyInfo;
            // For other property types tmpInf is null: dt and k stay unchanged, yet true is still
            // returned.
            if (tmpInf != null){
                // 時間刻みに関する情報のコピー
                m_csDltTime = new HySTime(tmpInf.GetStepTime());
                // The same step time feeds both the inherited m_csDltTime, which Calculate uses to
                // find the step end, and m_dt in the storage formula.
                mInf.m_dt = tmpInf.GetStepTime();
                // モデル計算用情報にコピー
                tmpInf.GetInfo("m_k", ref mInf.m_k);
            }
            return true;
        }

        /// <summary>
        /// Online用：モデル性質情報の設定メソッド
        /// </summary>
        /// <param name="csCellMdlPropertyInfo">モデル入力情報クラス．
        ///  モデル作成がシリアルな場合はMcCellModelPropertyInfo．</param>
        /// <returns>処理結果</returns>
        public override Boolean SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo){
            return true;
        }
    }
}
