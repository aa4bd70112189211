/*
 * Writes one received time series to text files during a simulation. Initialize builds the output
 * file names and writes a header into each file, closing it afterwards. Each DataFusion step then
 * reads newly arrived records into a queue through ReadData and drains that queue through
 * WriteData, which reopens the files, appends records spaced by the output time range, and closes
 * them again. CompleteCalculation drains whatever is still queued. SetProperty must run first,
 * because Initialize and WriteData use the path, origin date and time range it stores in the
 * shared info object mInf.
 */
#region Include
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.BELVOLOR.Interface.Data;
using System;
using System.IO;
using System.Collections.Generic;
#endregion

namespace PridaVia
{
    /// <summary>
    /// フレーム出力コントロール用クラス
    /// </summary>
    public class FileOutputBasic : McBasicFileOutCtl 
    {
        #region Private Member
        /// <summary>
        /// プロパティ情報が格納されている構造体
        /// </summary>
        FileOutputBasicInfo mInf = new FileOutputBasicInfo();
        #endregion

        #region Protected Method
        /// <summary>
        /// このモデルにおいてデータ受取が妥当かどうかを調べる。
        /// </summary>
        /// <param name="csErrorInf">[out]チェック結果の格納先</param>
        /// <param name="lInputDataNum">[in]受信データ数</param>
        /// <param name="csInputCellData">[in]受信データ</param>
        /// <returns>true:受信可能</returns>
        protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf,
                                                        long lInputDataNum,
                                                        McReceiveCellDataIF[] csInputCellData)
        {
            // Only one case passes: exactly one receive port whose pattern is IN_OUT_PATTERN_ANY.
            // Zero ports, more than one port, or a different pattern each add an error entry and
            // make the check return false.
            bool bFlg = true;
            // データ数のチェック
            if (lInputDataNum == 0)
            {
                csErrorInf.AddCheckErrorData(m_csElement.GetID(), ToolDefine.FILE_OUT_KIND, "No Receive Port");
                bFlg = false;
            }
            else if (lInputDataNum > 1)
            {
                csErrorInf.AddCheckErrorData(m_csElement.GetID(), ToolDefine.FILE_OUT_KIND,
                                        "Too many Receive Ports. (Not support multi-Receive Ports)");
                bFlg = false;
            }
            else if (lInputDataNum == 1)
            {
                // データタイプチェック
                if (!csInputCellData[0].GetReceivePatternID().Equals(ToolDefine.IN_OUT_PATTERN_ANY))
                {
                    csErrorInf.AddCheckErrorData(this.GetID(), ToolDefine.FILE_OUT_KIND,
                                            "Unexpected receive data type. (Received from " + csInputCellData[0].GetUpperElementID() + ")");
                    bFlg = false;

                }
            }                            
            return bFlg;
        }

        /// <summary>
        /// 初回計算前に次のプロセスを実行する
        /// </summary>
        /// <param name="lInputDataNum">[in]受信データ数</param>
        /// <param name="csInputCellData">[in]受信データ</param>
        /// <param name="csInitialData">[in]初期データ</param>
        /// <returns>データ有効(true)</returns>
        protected override bool Initialize(ref McPropertyInfoRoot csInitialData, 
                                            long lInputDataNum, 
                                            ref McReceiveCellDataIF[] csInputCellData)
        {
            McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "Initialize", "<<Start>>");

            // In single-file mode, the element that gets written is the first index reported by
            // the receiving port's cell data getter.
            mInf.m_lOutDataIdxInCell = csInputCellData[0].GetCellDataGetter().GetIdx()[0];
            // Both marks start at zero. ReadData passes m_csLastINTime as the point to resume
            // reading from. WriteData compares each record with m_csLastOutTime plus the range, so
            // the first record is written only once its time reaches the range.
            mInf.m_csLastINTime = new HySTime(0);
            mInf.m_csLastOutTime = new HySTime(0);
            // Midnight of the configured origin date. This time goes into each header, and every
            // written time is counted in seconds from it.
            mInf.m_csOriginTime =HySCalendar.CreateTime(mInf.m_lOriginYear,
                                                        mInf.m_lOriginMonth,
                                                        mInf.m_lOriginDay, 
                                                        0,
                                                        0,
                                                        0);
            mInf.m_csStartTime = new HySTime(m_csSimTime.TotalSec());

            mInf.m_csDataList = new LinkedList<OutputBasicRecord>();
            // 警告
            if (mInf.m_csOriginTime.After(mInf.m_csStartTime))
            {
                McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "Initialize",
                                "Caution:DataOriginTime is earlier than Simulation StartTime");
            }
            // 出力ファイルの設定
            string strBuf = mInf.m_csOutFileNameWithPath ?? "";
            // &tが有ったら置き換え
            if (strBuf.IndexOf("&t") >= 0)
            {
                // Every "&t" in the path is replaced by the local wall-clock time in yyMMdd-HHmmss
                // form, so separate runs write to separate files.
                DateTime csNowTime = DateTime.Now;
                string strNowHyphenFormat;
                strNowHyphenFormat = "yyMMdd-HHmmss";
                strNowHyphenFormat = csNowTime.ToString(strNowHyphenFormat);
                strBuf = strBuf.Replace("&t", strNowHyphenFormat);
            }

            // データ数チェック
            HySCellData csCell = csInputCellData[0].GetInterpolatedCell(0);
            // The width of the interpolated cell at index 0 sets how many files a '*' pattern
            // creates. In single-file mode it also bounds the chosen element index.
            long lDim = csCell.m_dData.Length;

            // ファイル数
            if (strBuf.IndexOf('*') >= 0)
            {
                // A zero-width cell fails initialization, because there would be no file to
                // create.
                if (lDim >= 1)
                {
                    mInf.m_lAllCellNum = lDim;
                    mInf.m_csAllOutFile = new HySFile[mInf.m_lAllCellNum];
                    mInf.m_csAllOutFileName = new string[mInf.m_lAllCellNum];
                    for (int i = 0; i < lDim; i++)
                    {
                        // For example, the path "out_*.txt" with a 3-element cell gives out_0.txt,
                        // out_1.txt and out_2.txt. WriteData later puts element i into file i.
                        mInf.m_csAllOutFileName[i] = strBuf.Replace("*", i.ToString());
                    }
                }
                else
                {
                    McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "Initialize", "Illegal Cell Data.");
                    return false;
                }
            }
            else
            {
                // 出力データのインデックスチェック
                if (mInf.m_lOutDataIdxInCell >= lDim)
                {
                    McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "Initialize",
                                    "Illegal Property 'Output Celldata Index'.");
                    return false;
                }
                mInf.m_lAllCellNum = 1;
                mInf.m_csAllOutFileName = new string[mInf.m_lAllCellNum];
                mInf.m_csAllOutFile = new HySFile[mInf.m_lAllCellNum];
                mInf.m_csAllOutFileName[0] = strBuf;
            }
            // i2 is declared outside the try so that the catch block can name the file whose open
            // or write threw.
            int i2 = 0;
            try
            {
                for (i2 = 0; i2 < mInf.m_lAllCellNum; i2++)
                {
                    // ファイルとして開く
                    mInf.m_csAllOutFile[i2] = new HySFile(mInf.m_csAllOutFileName[i2]);
                    // The file is opened in WRITE mode only long enough to write the header, then
                    // closed. WriteData reopens every file on each pass, so no handle is held
                    // between steps.
                    mInf.m_csAllOutFile[i2].Open( HySFile.OPEN_MODE.WRITE,
                                                  HySFile.READ_WRITE_MODE.TEXT_MODE, 
                                                 HySFile.DIRECTORY_MODE.FULL_PATH );

                    // ファイルヘッダ部を作る
                    mInf.m_csAllOutFile[i2].WriteText("# OutputBasicFile,Ver1.0");
                    mInf.m_csAllOutFile[i2].WriteText("# ElementID:" + this.GetID().ToString());
                    string strTime = HySCalendar.GetString(mInf.m_csOriginTime, HySCalendar.FORMAT.ISO).ToString();
                    mInf.m_csAllOutFile[i2].WriteText("# 基準時間 " + strTime);
                    mInf.m_csAllOutFile[i2].WriteText("# Time, Data");
                    mInf.m_csAllOutFile[i2].WriteText("# ");
                    mInf.m_csAllOutFile[i2].WriteText("# ");
                    mInf.m_csAllOutFile[i2].WriteText("# ");
                    mInf.m_csAllOutFile[i2].Close();
                }
            }
            catch(Exception e)
            {
                // Files that already received a header are left as they are. Any single failure
                // makes the whole initialization return false.
                McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "Initialize",
                                "IO Error FileName:" + mInf.m_csAllOutFileName[i2]+","+e.Message);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Online準備処理
        /// </summary>
        /// <param name="csInitialData">[in]初期データ</param>
        /// <param name="lInputDataNum">[in]受信データ数</param>
        /// <param name="csInputCellData">[in]受信データ</param>
        /// <returns>データ有効(true)</returns>
        protected override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData,
                                                long lInputDataNum,
                                                ref McReceiveCellDataIF[] csInputCellData)
        {
            // Online mode needs no preparation, so this reports success unconditionally.
            return true;
        }

        /// <summary>
        /// 過去データ統合処理
        /// </summary>
        /// <returns>
        /// 戻り値 > 0  : データ統合後に送信可能なデータを格納した子のインデックスの最大値+1 
        /// 戻り値 = 0  : 送信可能なデータは存在しない。
        /// 戻り値 < 0  : エラー終了
        /// </returns>
        protected override long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData)
        {
            // Each step reads and then writes; nothing is ever sent, so success returns 0. If
            // ReadData fails, WriteData is skipped and the queue keeps what it held. A failure in
            // either stage returns -1.
            McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "DataFusion", "<<Start>>");
           
            // データ読み取り部
            if (ReadData() < 0)
            {
                McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "DataFusion", "Error in ReadData Section.");
                return -1;
            }

            // ファイル出力部
            if (WriteData() < 0)
            {
                McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "DataFusion", "Error in WriteData Section.");
                return -1;
            }
            
            return 0;
        }

        /// <summary>
        /// 計算終了後、次の処理を行う
        /// </summary>
        /// <returns>エラー時 : false</returns>
        public override bool CompleteCalculation()
        {
            // A successful WriteData pass empties the queue. Records therefore remain only after a
            // pass that could not open its files, and this final pass tries to write them.
            if (mInf.m_csDataList.Count > 0)
            {
                if (WriteData() < 0)
                {
                    McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "CompleteCalculation", "Error in WriteData Section.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// データ書き出し部
        /// </summary>
        /// <returns>
        /// 戻り値 >= 0  : 送信を行った数
        /// 戻り値 < 0   : エラー終了
        /// </returns>
        protected long WriteData()
        {
             McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "WriteData", "<<Start>>");

            // The count is taken once, and the loop below removes exactly that many records from
            // the head of the queue.
            long dataSize = mInf.m_csDataList.Count;
            OutputBasicRecord buf = null;
            
            // With nothing queued, the method returns 0 without opening any file.
            if (dataSize < 1) 
            {
                return 0;
            }

            for (int i = 0; i < mInf.m_lAllCellNum; i++)
            {
                // Files were closed after the header was written, so each pass reopens them, by the
                // same full path, for appending; if any file fails to open the files already opened
                // are closed and the pass ends with an error and no queued record is removed.
                if (mInf.m_csAllOutFile[i].Open(HySFile.OPEN_MODE.RW_RANDOM, 
                                                      HySFile.READ_WRITE_MODE.TEXT_MODE, 
                                                      HySFile.DIRECTORY_MODE.FULL_PATH) != 0)
                {
                    McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "DataFusion",
                                    "Cannot Open File:" + mInf.m_csAllOutFileName[i]);
                    for (int j = 0; j < i; j++)
                    {
                        mInf.m_csAllOutFile[j].Close();
                    }
                    return -1;
                }
            }

            for (int k = 0; k < dataSize; k++)
            {
                buf = mInf.m_csDataList.First.Value;

                // A record is written only when it is at least one range past the last written
                // record. For example, with a range of 600, last output 0 and records at 300, 600,
                // 900 and 1200: 300 is skipped, 600 is written (mark becomes 600), 900 is skipped
                // (below 1200), and 1200 is written.
                if (buf.m_csTime.TotalSec() >= mInf.m_csLastOutTime.TotalSec() + mInf.m_csOutTimeRange.TotalSec())
                {
                    string result = "";
                    for (int i = 0; i < mInf.m_lAllCellNum; i++)
                    {
                        // Each line is the record time in seconds from the origin, a space, and
                        // the value. Both numbers are formatted by plain ToString, so a record
                        // 3600 seconds after the origin with value 1.5 gives "3600 1.5".
                        result = (buf.m_csTime.TotalSec() - mInf.m_csOriginTime.TotalSec()).ToString();
                        // A single file gets the element chosen in Initialize. With several files,
                        // file i gets element i of the same record, so every file receives a line
                        // for the same time.
                        if (mInf.m_lAllCellNum == 1)
                        {
                            result += " " + buf.m_dDT[mInf.m_lOutDataIdxInCell].ToString();
                        }
                        else
                        {
                            result += " " + buf.m_dDT[i].ToString();
                        }
                        mInf.m_csAllOutFile[i].WriteText(result);
                    }
                    // 出力実行時刻を更新
                    mInf.m_csLastOutTime.SetTime(buf.m_csTime);
                }
                // Every record leaves the queue whether it was written or filtered out, so
                // filtered records are dropped for good. The output mark advances only on written
                // records, so spacing is measured from the last written record rather than the
                // last one received.
                mInf.m_csDataList.RemoveFirst();
            }

            // ファイルの書き出し終了
            for (int i = 0; i < mInf.m_lAllCellNum; i++)
            {
                // The files are closed after every pass and reopened on the next one.
                mInf.m_csAllOutFile[i].Close();
            }

            return 0;
        }

       

        /// <summary>
        /// データ読み込み部
        /// </summary>
        /// <returns>
        /// 戻り値 >= 0  : 送信を行った数
        /// 戻り値 < 0   : エラー終了
        /// </returns>
        protected virtual long ReadData()
        {
            McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "ReadData", "<<Start>>");
            McTimeSeriesSingleCellTranInfo csInputCell = null;
            HySCellData csDataBuffer = null;

            // The first input must be a single-cell time series. Otherwise the method returns -1,
            // and DataFusion then skips writing for this step.
            if ((csInputCell = m_csInputData[0] as McTimeSeriesSingleCellTranInfo) != null)
            {
                // データ数取りこみ部
                OutputBasicRecord dataBuf = null;
                // SetCursorPlus is given the time of the last record already taken, and the count
                // it returns bounds the loop. MoveCursorNext advances to the following record on
                // each iteration.
                long dataFlow = csInputCell.SetCursorPlus(mInf.m_csLastINTime);

                for (long k = 0; k < dataFlow; k++)
                {
                    csDataBuffer = csInputCell.GetCursorData();
                    // The record is sized by the cell's m_lDim, and the values are copied element
                    // by element into it. This way the queued record keeps the values read at this
                    // step.
                    dataBuf = new OutputBasicRecord(csDataBuffer.m_lDim);
                    for (int m = 0; m < csDataBuffer.m_lDim; m++)
                    {
                        dataBuf.m_dDT[m] = csDataBuffer.m_dData[m];
                    }
                    dataBuf.m_csTime = csInputCell.GetCursorTime();
                    mInf.m_csDataList.AddLast(dataBuf);
                    // The mark is updated after every record, so the next call to SetCursorPlus
                    // starts from the last record taken.
                    mInf.m_csLastINTime.SetTime(dataBuf.m_csTime);
                    csInputCell.MoveCursorNext();
                }
            }
            else
            {
                McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "ReadData", "No InputCellData");
                return -1;
            }

            return 0;
        }

        /// <summary>
        ///  モデルプロパティをモデルに格納する。
        /// </summary>
        /// <returns>格納の成否。成功時:true、失敗時:false</returns>
        /// <param name="csCellMdlPropertyInfo">[in]モデルプロパティ</param>
        public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            McModelPropertyInfo csMdlProperty;
            
            if ((csMdlProperty= csCellMdlPropertyInfo as McModelPropertyInfo) != null)
            {
                long lTime = 0;
                csMdlProperty.GetInfo("m_csOutFileNameWithPath", ref mInf.m_csOutFileNameWithPath);
                csMdlProperty.GetInfo("m_lOutDataIdx", ref mInf.m_lOutDataIdx);
                csMdlProperty.GetInfo("m_lOriginYear", ref mInf.m_lOriginYear);
                csMdlProperty.GetInfo("m_lOriginMonth", ref mInf.m_lOriginMonth);
                csMdlProperty.GetInfo("m_lOriginDay", ref mInf.m_lOriginDay);
                lTime = 0;
                // The range is read as a long and wrapped in HySTime; WriteData compares its
                // TotalSec against record spacing. A range of 0 lets every record that is not
                // earlier than the last written one through.
                csMdlProperty.GetInfo("m_csOutTimeRange", ref lTime);
                mInf.m_csOutTimeRange = new HySTime(lTime);
            }
            else
            {
                // If the property object is not an McModelPropertyInfo, nothing is stored and the
                // method returns false.
                McLog.DebugOut(m_csSimTime, this.GetID(), GetType().ToString(), "SetProperty", "Cannot Read Property Info.");
                return false;
            }

            return true;
        }
        /// <summary>
        /// ON-LINEプロパティをモデルに格納する。
        /// </summary>
        /// <param name="csCellMdlPropertyInfo">[in]モデルプロパティ</param>
        /// <returns>格納の成否。成功時:true、失敗時:false</returns>
        public override bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            // Online properties are ignored; the method always reports success.
            return true;
        }
        #endregion

    }
}
