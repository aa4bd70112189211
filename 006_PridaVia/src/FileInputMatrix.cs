/*
 * Loads a time series of 2D matrices from a text file and releases them to downstream cells as
 * simulation time advances. SetProperty stores the file path, margin seconds and origin date in
 * the FileInputMatrixInfo. Initialize reads those values, so it depends on SetProperty having run
 * first; it turns the date into a base time and parses every record into a linked list in file
 * order. Each DataFusion call sends the due records from the head of that list and then removes
 * them. ANY ports receive the matrix mean, and every other port receives the full grid, which
 * SendConnectionCheck limits to ANY2D.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.BELVOLOR.CoreImpl.Tool;

using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;

namespace PridaVia
{
    /// <summary>
    /// 行列形式テキストに対応したファイル入力モデル。
    /// </summary>
    public class FileInputMatrix : McBasicFileInCtl
    {
        /// <summary>
        /// 計算情報保持変数
        /// </summary> 
        private FileInputMatrixInfo mInf = new FileInputMatrixInfo();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileInputMatrix()
        {
        }

        /// <summary>
        /// 利用データのチェック
        /// </summary>
        /// <param name="csErrorInf">エラー情報</param>
        /// <param name="lOutputDataNum">送信ポート数</param>
        /// <param name="csOutputCellData">送信データ</param>
        /// <returns>処理結果(True：正常終了,False：異常終了)</returns>
        protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
        {
            bool bRet = true;
            // With no send port the check only adds a warning, and bRet stays true, so the check
            // still passes.
            if (lOutputDataNum == 0)
            {
                csErrorInf.AddCheckWarningData(GetID(), ToolDefine.FILE_IN_MATRIX_KIND, "No send port.");
            }
            for (long lCnt = 0; lCnt < lOutputDataNum; lCnt++)
            {
                // ANY and ANY2D ports pass with no action. DataFusion sends a mean to ANY ports
                // and a full grid to every other port, so these are the only shapes it can fill.
                if (csOutputCellData[lCnt].GetSendPatternID().Equals(ToolDefine.IN_OUT_PATTERN_ANY))
                {
                }
                else if (csOutputCellData[lCnt].GetSendPatternID().Equals(ToolDefine.IN_OUT_PATTERN_2D))
                {
                }
                else
                {
                    csErrorInf.AddCheckErrorData(GetID(), ToolDefine.FILE_IN_MATRIX_KIND, "Unexpected send data type. (Send to " + csOutputCellData[lCnt].GetLowerElementID().ToString() + ")");
                    // The loop keeps going after a failure, so each mismatched port gets its own
                    // error entry before false is returned.
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// モデル初期化処理関数
        /// </summary>
        /// <param name="csInitialData">初期モデルプロパティ情報</param>
        /// <param name="lInputDataNum">受信ポート数</param>
        /// <param name="csInputCellData">受信データ</param>
        protected override bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {

            McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "Initialize", "<<Init>>");

            // 利用する変数の宣言
            HySTime csWorkTime = new HySTime(0.0);
            Input2DRecord csRecord;
            long lResult = 0;
            // Resetting the last output time to zero means the first DataFusion step at any
            // positive simulation time sends at least the head record, because 0 is below the
            // current time.
            mInf.m_csLastOutTime = new HySTime(0.0);
            // A fresh list drops any records held from an earlier run before the file is read
            // again.
            mInf.m_csDataList = new LinkedList<Input2DRecord>();
            // The origin is midnight of the configured date, and each record's file time is an
            // offset in seconds from it.
            mInf.m_csOriginTime = HySCalendar.CreateTime(mInf.m_lOriginYear, mInf.m_lOriginMonth, mInf.m_lOriginDay, 0, 0, 0);

            HySFile csFile = null;
            try
            {
                csFile = new HySFile(mInf.m_csReadFileNameWithPath);
                csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
                string csWork = "";
                while (true)
                {
                    lResult = csFile.ReadText(ref csWork);
                    // A return of 0 from ReadText ends the file and keeps the records gathered so
                    // far; -1, a read failure, makes initialization fail.
                    if (lResult == 0) break;
                    if (lResult == -1) throw new IOException("Cannot read file.");
                    // Comment lines start with '#'; empty lines are skipped as well.
                    if (csWork.Length == 0 || csWork[0] == '#') continue;

                    // A header line holds the time offset, the column count dx and the row count
                    // dy, split on spaces or colons with empty tokens dropped. For example "3600 3
                    // 2" or "3600:3:2" gives a record at origin + 3600 s with 3 columns and 2
                    // rows. A header with fewer than three tokens throws IndexOutOfRangeException
                    // into the catch below.
                    string[] strArray = csWork.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    long dx = long.Parse(strArray[1]);
                    long dy = long.Parse(strArray[2]);
                    // The long counts are cast to int for the array sizes, and m_dDT is sized [dx,
                    // dy], with the first index as the column.
                    csRecord = new Input2DRecord((int)dx, (int)dy);
                    // InvariantCulture makes '.' the decimal mark whatever the machine locale. The
                    // offset is added to the origin's total seconds to give an absolute time.
                    csRecord.m_csTime = new HySTime(double.Parse(strArray[0], CultureInfo.InvariantCulture) + mInf.m_csOriginTime.TotalSec());
                    // Exactly dy lines after the header are read as rows, with no skipping of
                    // comment or blank lines, so a '#' line inside a block is taken as a row.
                    for (int i = 0; i < dy; i++)
                    {
                        csFile.ReadText(ref csWork);
                        strArray = csWork.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        // A row whose token count differs from dx is passed over without error,
                        // and that row of the matrix keeps its default 0.0.
                        if (strArray.Length == dx)
                        {
                            for (int j = 0; j < dx; j++)
                            {
                                // Value j of row i goes to m_dDT[j, i]; for a 3-column row "1 2 3"
                                // on row 0, m_dDT[2, 0] becomes 3.
                                csRecord.m_dDT[j, i] = double.Parse(strArray[j], CultureInfo.InvariantCulture);
                            }
                        }
                    }

                    // Records keep file order, and DataFusion takes them only from the head. A
                    // record whose time is earlier than one listed before it waits until that
                    // earlier-listed record has been sent.
                    mInf.m_csDataList.AddLast(csRecord);
                }
                csFile.Close();
            }
            catch (Exception e)
            {
                // Any parse or file failure, including a missing file or a malformed header, is
                // logged, closes the file and makes initialization fail.
                if (csFile != null) csFile.Close();
                McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "Initialize", "IO Error FileName:" + mInf.m_csReadFileNameWithPath + "," + e.Message);
                return false;
            }

            // 正常終了
            return true;
        }

        /// <summary>
        ///オンライン用モデル初期化処理関数
        /// </summary>
        /// <param name="csInitialData">初期モデルプロパティ情報</param>
        /// <param name="lInputDataNum">受信ポート数</param>
        /// <param name="csInputCellData">受信データ</param>
        protected override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
        {
            // 正常終了
            return true;
        }

        /// <summary>
        /// 入力データを配信
        /// </summary>
        /// <param name="lOutputDataNum">送信ポート数</param>
        /// <param name="csOutputCellData">送信データ</param>
        /// <returns>処理結果(0:正常終了 1:異常終了 2:警告:スキップされた計算あり)</returns>
        protected override long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData)
        {
            // 処理開始ログ
            McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "DataFusion", "<<Start>>");

            //出力データ
            HySCellData[] csOut = null;
            HySCellData[,] csOut2 = null;
            LinkedListNode<Input2DRecord> csNode;
            Input2DRecord d = null;
            // Each pass looks only at the head record. The loop ends when the list is empty or the
            // head is not yet due.
            while (mInf.m_csDataList.Count > 0)
            {
                csNode = mInf.m_csDataList.First;
                d = csNode.Value;
                // A record is due if its time is at most the current time plus the margin, or if
                // the last sent time is still before the current time. For example, take sim time
                // 100 s, margin 0, last output 0, and records at 90, 150 and 200. The record at 90
                // is sent because 90 ≤ 100, and 150 is sent because the last output 90 < 100. The
                // record at 200 waits because the last output is now 150.
                if (d.m_csTime.TotalSec() <= m_csSimTime.TotalSec() + mInf.m_dMarginTime || mInf.m_csLastOutTime.TotalSec() < m_csSimTime.TotalSec())
                {
                    // Every port receives the same record, stamped with the record's own time
                    // rather than the simulation time.
                    for (long lCnt = 0; lCnt < lOutputDataNum; lCnt++)
                    {
                        if (ToolDefine.IN_OUT_PATTERN_ANY.Equals(csOutputCellData[lCnt].GetSendPatternID()))
                        {
                            // ANY ports get the arithmetic mean of all dx × dy values; for a 2 × 2
                            // matrix holding 1, 2, 3 and 4 the sent value is 10 / 4 = 2.5.
                            double val = 0.0;
                            for(int i=0; i<d.dx; i++)
                            {
                                for (int j=0; j<d.dy; j++)
                                {
                                    val += d.m_dDT[i, j];
                                }
                            }
                            // val is a double, so this is floating division even though dx * dy is
                            // a long. A record with zero rows or columns gives 0.0 / 0, which is
                            // NaN.
                            val = val / (d.dx * d.dy);
                            csOutputCellData[lCnt].SetCurrentTime(d.m_csTime);
                            // The mean goes into the first data slot of the first prepared cell.
                            csOut = csOutputCellData[lCnt].PrepareSendCellD1();
                            csOut[0].m_dData[0] = val;
                            m_OutputCellData[lCnt].SendData();
                        }
                        else
                        {
                            // Any port not tagged ANY is filled as a grid.
                            csOutputCellData[lCnt].SetCurrentTime(d.m_csTime);
                            csOut2 = csOutputCellData[lCnt].PrepareSendCellD2();
                            for (int i = 0; i < d.dx; i++)
                            {
                                for (int j = 0; j < d.dy; j++)
                                {
                                    // The grid is indexed like m_dDT, [column, row], and only the
                                    // first data slot of each cell is set. The prepared grid must
                                    // be at least dx by dy or this copy throws
                                    // IndexOutOfRangeException.
                                    csOut2[i, j].m_dData[0] = d.m_dDT[i, j];
                                }
                            }
                            m_OutputCellData[lCnt].SendData();
                        }
                    }
                    // The stored last output time is a clone of the record time, and it drives the
                    // second half of the due test for the next record.
                    mInf.m_csLastOutTime = d.m_csTime.Clone();
                    // The record is removed after sending, so each record is sent once, and the
                    // list only refills on the next Initialize.
                    mInf.m_csDataList.RemoveFirst();
                }
                else
                {
                    break;
                }
            }

            // 正常終了
            return 0;
        }

        /// <summary>
        /// モデルのプロパティ情報設定
        /// </summary>
        /// <param name="csCellMdlPropertyInfo">モデルプロパティ情報</param>
        /// <returns>処理結果(True:正常終了 False：異常終了)</returns>
        public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            // ログ出力
            McLog.DebugOut(m_csSimTime, GetID(), GetType().ToString(), "SetProperty", "<<Init>>");

            // モデルプロパティコンバート
            McModelPropertyInfo csModelPropertyInfo = csCellMdlPropertyInfo as McModelPropertyInfo;
            // A property object that is not an McModelPropertyInfo leaves every setting unchanged,
            // yet the method still returns true.
            if (csModelPropertyInfo != null)
            {
                // 情報設定
                csModelPropertyInfo.GetInfo("m_csReadFileNameWithPath", ref (mInf.m_csReadFileNameWithPath));
                // The margin is added to the simulation time in DataFusion's due test, letting
                // records up to that many seconds ahead go out early.
                csModelPropertyInfo.GetInfo("m_dMarginTime", ref (mInf.m_dMarginTime));
                // Year, month and day form the origin date that Initialize turns into midnight of
                // that day.
                csModelPropertyInfo.GetInfo("m_lOriginYear", ref (mInf.m_lOriginYear));
                csModelPropertyInfo.GetInfo("m_lOriginMonth", ref (mInf.m_lOriginMonth));
                csModelPropertyInfo.GetInfo("m_lOriginDay", ref (mInf.m_lOriginDay));
            }
            return true;
        }

        /// <summary>
        /// 実行時モデルのプロパティ情報設定
        /// </summary>
        /// <param name="csCellMdlPropertyInfo">モデルプロパティ情報</param>
        /// <returns>処理結果(True:正常終了 False：異常終了)</returns>
        public override bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
        {
            // 正常終了
            return true;
        }
    }

    /// <summary>
    /// 行列形式テキストに対応したファイル入力モデルの計算情報
    /// </summary>
    [Serializable]
    public class  FileInputMatrixInfo : McCalInfo
    {
        /// <summary>
        /// 入力ファイルパス
        /// </summary>
        public string m_csReadFileNameWithPath;
        /// <summary>
        /// データリスト
        /// </summary>
        public LinkedList<Input2DRecord> m_csDataList;
        /// <summary>
        /// データバッファ時間[秒]を吸収する時間
        /// </summary>
        public double m_dMarginTime;
        /// <summary>
        /// オリジン時刻
        /// </summary>
        public HySTime m_csOriginTime;
        /// <summary>
        /// オリジン時刻 年
        /// </summary>
        public long m_lOriginYear;
        /// <summary>
        /// オリジン時刻 月
        /// </summary>
        public long m_lOriginMonth;
        /// <summary>
        /// オリジン時刻 日
        /// </summary>
        public long m_lOriginDay;
        /// <summary>
        /// 最後に出力した時間
        /// </summary>
        public HySTime m_csLastOutTime;
        /// <summary>
        /// ファイルに書かれた時間
        /// </summary>
        public HySTime m_csFileTime;

        /// <summary>
        /// 計算情報のコピー
        /// </summary>
        /// <returns>行列ファイル入力モデルの計算情報のコピー</returns>
        public override McCalInfo Clone()
        {
            // Clone fills a new instance through CopyInfo, so both follow the same copy rules.
            FileInputMatrixInfo csFileInputMatrixInfo = new FileInputMatrixInfo();

            csFileInputMatrixInfo.CopyInfo(this);

            return csFileInputMatrixInfo;
        }

        /// <summary>
        /// 引数内の情報を自身にコピーします。
        /// </summary>
        /// <param name="csOrgInfo">情報取得先</param>
        /// <returns>処理結果(True:正常終了 False:異常終了)</returns>
        public override bool CopyInfo(McCalInfo csOrgInfo)
        {
            // The cast throws InvalidCastException if the source is another McCalInfo type.
            FileInputMatrixInfo csOrgFileInputMatrixInfo = (FileInputMatrixInfo)csOrgInfo;

            // CopyInfo throws if the source path, origin time or last output time is null.
            m_csReadFileNameWithPath = (string)(csOrgFileInputMatrixInfo.m_csReadFileNameWithPath.Clone());
            // The data list is shared by reference, not copied, so records removed through either
            // object are gone from both.
            m_csDataList = csOrgFileInputMatrixInfo.m_csDataList;
            m_dMarginTime = csOrgFileInputMatrixInfo.m_dMarginTime;
            m_csOriginTime = csOrgFileInputMatrixInfo.m_csOriginTime.Clone();
            m_lOriginYear = csOrgFileInputMatrixInfo.m_lOriginYear;
            m_lOriginMonth = csOrgFileInputMatrixInfo.m_lOriginMonth;
            m_lOriginDay = csOrgFileInputMatrixInfo.m_lOriginDay;
            m_csLastOutTime = csOrgFileInputMatrixInfo.m_csLastOutTime.Clone();
            // m_csFileTime is not set anywhere in this file, so a null one is copied as null.
            m_csFileTime = (csOrgFileInputMatrixInfo.m_csFileTime == null) ? null : csOrgFileInputMatrixInfo.m_csFileTime.Clone();
            return true;
        }
    }
}
