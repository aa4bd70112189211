/*
 * Holds one CSV table in memory, either as a time series keyed by HySTime or as a common-line
 * table keyed by a double such as a distance, with one double list per series. The key list
 * (m_csTimeList or m_csBaseDataList, whichever Init created for m_lDataKind) and each list in
 * m_csDataList share a cursor position, because the cursor methods move them together so the
 * values at the cursor belong to one row. ReadCSVFile checks the header line against GetClassName.
 * ReadCSV then takes the kind from the first body line and the series count from the second, and
 * passes each later row to the matching AddData. SetCursor and SetCursorPlus walk back from the
 * last row to place the cursor by time before rows are read with GetCursorTimeSeriesData. After
 * deserialization, PostDeserialize restamps the stored version string.
 */
using System;
using System.Runtime.Serialization;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
    /// <summary>
    ///		実装：CSV ファイルから読み込む時系列のデータフォーマットの実装クラス。
    /// </summary>
    [Serializable]
    public class HySCSVFileData : HySDataRoot,
                                  HySVersionManagement,
                                  IDeserializationCallback
    {
        /// <summary>
        ///		データの種類
        /// </summary>
        public enum DATA_KIND
        {
            TIME_SERIES_DATA = 1,   //!< 時系列（時系列データの場合は、時刻情報を必ず持っています）
            COMMON_LINE_DATA = 2    //!< 共通線形（断面情報の流量-水位情報等はこれに該当）
        }

        /// <summary>
        /// Decides which key list Init creates; ReadCSV overwrites it from the file before calling
        /// Init again.
        /// </summary>
        protected DATA_KIND m_lDataKind = DATA_KIND.TIME_SERIES_DATA;   //!< データの種類
        /// <summary>
        /// Number of value columns; Init sizes m_csDataList from it and every per-series loop uses
        /// it as the bound, so it has to stay equal to the array length.
        /// </summary>
        protected long m_lSeriesNum = 1;                                //!< 系列数

        //変数
        protected HySLinkedListTime m_csTimeList;                       //!< 時刻リスト
        /// <summary>
        /// Key list for COMMON_LINE_DATA; Init creates it only for that kind, while m_csTimeList
        /// serves TIME_SERIES_DATA.
        /// </summary>
        protected HySLinkedListDouble m_csBaseDataList;                 //!< 基準データ(距離など)
        /// <summary>
        /// One value list per series, indexed 0 to m_lSeriesNum - 1; row k of the table is element
        /// k of the key list plus element k of each of these lists.
        /// </summary>
        protected HySLinkedListDouble[] m_csDataList;                   //!< データリスト
        protected HySString m_csFileName;                               //!< 入力ファイル名

        /// <summary>
        /// Time of the newest row, used by SetCursor to return early; AddData and RemoveLastData
        /// keep it equal to the tail of m_csTimeList, and clearing sets it back to new HySTime(0).
        /// </summary>
        protected HySTime m_csLastTime = new HySTime(0);                //!<最終時刻

        /// <summary>
        /// Version restored by serialization; constructors stamp it with GetNowVersion so a freshly
        /// built object matches the current version in PostDeserialize.
        /// </summary>
        private string m_sDecodedVersion;                               //!< 逆シリアル化したバージョン

        /// <summary>
        ///		コンストラクタ
        /// </summary>
		/// <remarks>シリアライズ専用。隠し。</remarks>
        protected HySCSVFileData()
        {
            //デフォルトコンストラクタは隠し
            m_lDataKind = DATA_KIND.TIME_SERIES_DATA;
            m_lSeriesNum = 1;

            Init();

        	SetNowVersion();
        }

        /// <summary>
        ///		コンストラクタ
        /// </summary>
        /// <param name="lDataKind">入力するデータの種類（定義は本クラスの DATA_KIND 参照）</param>
        /// <param name="lSeriesNum">扱われる系列の数（2点観測点等々…）</param>
        public HySCSVFileData(DATA_KIND lDataKind, long lSeriesNum)
        {
            // Kind and count are stored before Init because Init builds the key list and
            // m_csDataList from them; a negative lSeriesNum makes the array allocation throw.
            m_lDataKind = lDataKind;
            m_lSeriesNum = lSeriesNum;
            
            Init();
            
			SetNowVersion();
		}

        /// <summary>
        ///		初期化
        /// </summary>
        protected virtual void Init()
        {
            //データの種類に合わせてデータKeyリストを初期化
            if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
            {
                m_csTimeList = new HySLinkedListTime();
            }
            else if (m_lDataKind == DATA_KIND.COMMON_LINE_DATA)
            {
                m_csBaseDataList = new HySLinkedListDouble();
            }

            // 系列数に合わせ、系列数のデータリストを作成する
            m_csDataList = new HySLinkedListDouble[m_lSeriesNum];
            // Each series gets its own empty list; with m_lSeriesNum 0 the array is empty and only
            // the key list holds rows.
            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i] = new HySLinkedListDouble();
            }
        }

        /// <summary>
        ///		データの種類を取得
        /// </summary>
        /// <returns>取得したデータの種類（定義は本クラスの DATA_KIND 参照）</returns>
        public virtual DATA_KIND GetDataKind()
        {
            return m_lDataKind;
        }

        /// <summary>
        ///		系列数を取得
        /// </summary>
        /// <returns>系列数</returns>
        public virtual long GetSeriesNum()
        {
            return m_lSeriesNum;
        }

        /// <summary>
        ///		設定したデータ数を取得
        /// </summary>
        /// <returns>設定したデータ数</returns>
        public virtual long GetCount()
        {
            long lNum = 0;

            // データの種類に合わせて、データ数をセット
            if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
            {
                lNum = m_csTimeList.GetCount();
            }
            else
            {
                lNum = m_csBaseDataList.GetCount();
            }

            return lNum;
        }

        /// <summary>
        ///		データをクリアする
        /// </summary>
        public virtual void ClearData()
        {
            // Empties the key list and each series list but keeps the kind and series count; for
            // time series the last time returns to 0, so SetCursor treats any later time as past
            // the end.
            if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
            {
                m_csTimeList.Clear();
                m_csLastTime = new HySTime(0);
            }
            else
            {
                m_csBaseDataList.Clear();
            }

            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].Clear();
            }
        }

        /// <summary>
        ///		最終行のデータを削除する
        /// </summary>
        public virtual void RemoveLastData()
        {
            // Only time-series data loses its last row this way; for common-line data the call
            // does nothing.
            if (m_lDataKind != DATA_KIND.TIME_SERIES_DATA)
            {
                return;
            }

			// The cursor goes to the last row so that one step back reaches the row that becomes
			// the new tail.
			SetCursorLast();
        	if (GetCount() == 0)
        	{
				// With no rows only the last time is reset.
				m_csLastTime = new HySTime(0);
				return;
        	}
			else if (GetCount() == 1)
			{
				// Removing the only row leaves nothing to read a previous time from, so all lists
				// are cleared and the last time goes back to 0.
				m_csLastTime = new HySTime(0);

				m_csTimeList.Clear();
				for (long i = 0; i < m_lSeriesNum; ++i)
				{
					m_csDataList[i].Clear();
				}

				return;
			}

			MoveCursorPrev();

			// The second-to-last time is read before the removal so m_csLastTime names the new
			// tail; rows at times 1, 2, 3 become rows 1, 2 with a last time of 2.
			m_csLastTime = m_csTimeList.GetCursorData();

			// The tail is dropped from the key list and from each series list in the same call so
			// the rows stay aligned.
			m_csTimeList.RemoveLastData();
            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].RemoveLastData();
            }
        }

        /// <summary>
        ///		指定した時刻に達するまでカーソルを進める
        /// </summary>
        /// <param name="csTime">カーソルを進める時刻</param>
        /// <returns>指定した時刻よりマイナスしたレコード数</returns>
        public virtual long SetCursor(HySTime csTime)
        {
            long lNum = 0;

            // If every row is earlier than csTime, the cursor is left where it was and 0 is
            // returned without walking the list.
            if (m_csLastTime.Before(csTime))
            {
                return lNum;
            }

            HySTime csCurrent;

            long lCount = GetCount();
            // The walk starts at the last row and steps back one row at a time, counting rows in
            // lNum, until it meets an earlier or an equal time.
            SetCursorLast();
            // Trace with rows at times 1, 2, 3, 4, 5: csTime 3 stops on row 3 and returns 3 (rows
            // 3, 4, 5); csTime 3.5 reaches row 3, steps forward to row 4 and returns 2. If no row
            // is earlier or equal, the loop runs lCount times and returns lCount.
            for (long i = 0; i < lCount; ++i)
            {
                ++lNum;

                // 時刻の前後関係を判別
                csCurrent = m_csTimeList.GetCursorData();

                // データの時刻が指定した時刻より前のとき
                if (csCurrent.Before(csTime))
                {
                    // Having passed below csTime, the cursor steps forward to the earliest row
                    // later than csTime, and the earlier row is taken back out of the count.
                    MoveCursorNext();
                    --lNum;
                    break;
                }

                // データの時刻が指定した時刻と等しいとき
                if (csCurrent.Equals(csTime))
                {
                    // An equal time keeps the cursor on that row and counts it.
                    break;
                }

                // データの時刻が指定した時刻より後ろのとき
                MoveCursorPrev();
                continue;
            }

            return lNum;
        }

        /// <summary>
        ///		指定した時刻に達するまでカーソルを進める
        /// </summary>
        /// <param name="csTime">カーソルを進める時刻</param>
        /// <returns>指定した時刻よりプラスしたレコード数</returns>
        public virtual long SetCursorPlus(HySTime csTime)
        {
            long lNum = 0;

            HySTime csCurrent;

            // Works like SetCursor but counts only rows strictly later than csTime and has no
            // early return on m_csLastTime; it reads m_csTimeList, which Init creates only for
            // time-series data.
            long lCount = GetCount();
            SetCursorLast();
            for (long i = 0; i < lCount; ++i)
            {
                // 時刻の前後関係を判別
                csCurrent = m_csTimeList.GetCursorData();

                // データの時刻が指定した時刻より前のとき
                if (!csCurrent.After(csTime))
                {
                    MoveCursorNext();
                    return lNum;
                }

                // データの時刻が指定した時刻より後ろのとき
                ++lNum;
                MoveCursorPrev();
                continue;
            }

            // Reached when no row is at or before csTime, including an empty table; the result is
            // then the row count.
            return lNum;
        }

		/// <summary>
		///		データリストの最後にデータを追加。
		/// </summary>
		/// <remarks>
		///		時刻はこのデータよりも後の時刻であったとき。
		/// </remarks>
		/// <param name="csTime">時系列データの時刻</param>
		/// <param name="lDataDimNum">計算出力データの次元数</param>
		/// <param name="dData">計算出力結果</param>
		/// <returns></returns>
        public virtual bool AddData(HySTime csTime, long lDataDimNum, double[] dData)
        {
            // Refused for common-line data, whose key list is not a time list.
            if (m_lDataKind != DATA_KIND.TIME_SERIES_DATA)
            {
                return false;
            }

            // dData must supply at least one value per series, and values beyond m_lSeriesNum are
            // ignored; with 3 series, lDataDimNum 2 returns false and adds nothing.
            if (m_lSeriesNum > lDataDimNum)
            {
                return false;
            }

            // The time is cloned so later changes to the caller's object do not alter the stored
            // key; the one clone becomes both the new tail of m_csTimeList and m_csLastTime.
            m_csLastTime = csTime.Clone();
            m_csTimeList.AddLast(m_csLastTime);

            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].AddLast(dData[i]);
            }

            return true;
        }

        /// <summary>
        ///		カーソルの指しているデータを取得（時系列の場合）
        /// </summary>
        /// <param name="csTime">CSV時系列　時刻</param>
        /// <param name="dData">CSV時系列　値</param>
        /// <param name="lDimNum">次元数</param>
        /// <returns>true : 成功 （時系列データの場合）</returns>
        public virtual bool GetCursorTimeSeriesData(ref HySTime csTime, ref double[] dData, long lDimNum)
        {
            if (m_lDataKind != DATA_KIND.TIME_SERIES_DATA)
            {
                return false;
            }

            // Reads the key at the current cursor, so the cursor has to be placed first with
            // SetCursorFirst, SetCursor or a move method.
            csTime = m_csTimeList.GetCursorData();

            long lNum;
            // Copies min(lDimNum, m_lSeriesNum) values, so dData must be at least that long; with
            // 4 series and lDimNum 2 only series 0 and 1 are written and the rest of dData is left
            // as it was.
            if (lDimNum < m_lSeriesNum)
            {
                lNum = lDimNum;
            }
            else
            {
                lNum = m_lSeriesNum;
            }

            for (long i = 0; i < lNum; ++i)
            {
                dData[i] = m_csDataList[i].GetCursorData();
            }

            return true;
        }

		/// <summary>
		///		データリストの最後にデータを追加。
		/// </summary>
		/// <remarks>
		///		時刻はこのデータよりも後の時刻であったとき。
		/// </remarks>
		/// <param name="dBaseData"></param>
		/// <param name="lDataDimNum"></param>
		/// <param name="dData"></param>
		/// <returns></returns>
        public virtual bool AddData(double dBaseData, long lDataDimNum, double[] dData)
        {
            // Counterpart of the time-series AddData for COMMON_LINE_DATA: the base value becomes
            // the row key, and the same rule of at least one value per series applies.
            if (m_lDataKind != DATA_KIND.COMMON_LINE_DATA)
            {
                return false;
            }

            if (m_lSeriesNum > lDataDimNum)
            {
                return false;
            }

            m_csBaseDataList.AddLast(dBaseData);

            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].AddLast(dData[i]);
            }

            return true;
        }

        /// <summary>
        ///		カーソルの指しているデータを取得（共通線形の場合）
        /// </summary>
        /// <param name="dBaseData">CSV共通線形 基本データ</param>
        /// <param name="dData">CSV時系列 値</param>
        /// <param name="lDimNum">次元数</param>
        /// <returns>true : 成功 （共通線系データの場合）</returns>
        public virtual bool GetCursorCommonSeriesData(ref double dBaseData, ref double[] dData, long lDimNum)
        {
            if (m_lDataKind != DATA_KIND.COMMON_LINE_DATA)
            {
                return false;
            }

            // Mirrors GetCursorTimeSeriesData with the base value as key; the same min(lDimNum,
            // m_lSeriesNum) rule decides how much of dData is filled.
            dBaseData = m_csBaseDataList.GetCursorData();

            long lNum;
            if (lDimNum < m_lSeriesNum)
            {
                lNum = lDimNum;
            }
            else
            {
                lNum = m_lSeriesNum;
            }

            for (long i = 0; i < lNum; ++i)
            {
                dData[i] = m_csDataList[i].GetCursorData();
            }

            return true;
        }

        /// <summary>
        ///		カーソルを先頭データにセット
        /// </summary>
        public virtual void SetCursorFirst()
        {
            // データの種類に合わせて、データ数をセット
            if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
            {
                m_csTimeList.SetCursorFirst();
            }
            else
            {
                m_csBaseDataList.SetCursorFirst();
            }

            // Every series list moves the same way as the key list, so the cursor reads one row
            // across all of them; moving only some would pair values from different rows.
            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].SetCursorFirst();
            }
        }

        /// <summary>
        ///		カーソルを最終データにセット
        /// </summary>
        public virtual void SetCursorLast()
        {
            // データの種類に合わせて、データ数をセット
            if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
            {
                m_csTimeList.SetCursorLast();
            }
            else
            {
                m_csBaseDataList.SetCursorLast();
            }

            // As in SetCursorFirst, each series list follows the key list to its last entry.
            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].SetCursorLast();
            }
        }

        /// <summary>
        ///		カーソルを次のデータにセット
        /// </summary>
        public virtual void MoveCursorNext()
        {
            // データの種類に合わせて、データ数をセット
            if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
            {
                m_csTimeList.MoveCursorNext();
            }
            else
            {
                m_csBaseDataList.MoveCursorNext();
            }

            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].MoveCursorNext();
            }
        }

        /// <summary>
        ///		カーソルを前のデータにセット
        /// </summary>
        public virtual void MoveCursorPrev()
        {
            // データの種類に合わせて、データ数をセット
            if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
            {
                m_csTimeList.MoveCursorPrev();
            }
            else
            {
                m_csBaseDataList.MoveCursorPrev();
            }

            // Used by RemoveLastData, SetCursor and SetCursorPlus to step back from the tail.
            for (long i = 0; i < m_lSeriesNum; ++i)
            {
                m_csDataList[i].MoveCursorPrev();
            }
        }

        /// <summary>
        ///		ファイル名をセット
        /// </summary>
        /// <param name="sFileName">ファイル名</param>
        public virtual void SetFileName(string sFileName)
        {
            m_csFileName = new HySString(sFileName);
        }

        /// <summary>
        ///		ファイル名をセット
        /// </summary>
        /// <param name="csFileName">ファイル名</param>
        public virtual void SetFileName(HySString csFileName)
        {
            m_csFileName = csFileName;
        }

        /// <summary>
        ///		ファイルの取得
        /// </summary>
        /// <returns>ファイル名</returns>
        public virtual HySString GetFileName()
        {
            return m_csFileName;
        }

        /// <summary>
        ///		CSV ファイル読み込み
        /// </summary>
        /// <returns>CSV データの行数</returns>
        public virtual long ReadCSVFile()
        {
            long lError = -1;

            // Without a file name there is nothing to open, so -1 is returned; otherwise the name
            // is wrapped in a HySFile and the overload does the work.
            if (m_csFileName == null)
            {
                return lError;
            }

            // インスタンスを作る
            HySFile hFile = new HySFile(m_csFileName);
            
            return ReadCSVFile(hFile);
        }

        /// <summary>
        ///		CSV ファイル読み込み
        /// </summary>
        /// <param name="csFile">ファイル</param>
        /// <returns>CSV データの行数</returns>
        public virtual long ReadCSVFile(HySFile csFile)
        {
            // Stays -1 unless the header matches and ReadCSV runs, in which case ReadCSV's result
            // (0 on success, -1 on a bad cell) is passed back.
            long lError = -1;

            HySString sLine = new HySString();
            String[] sValue;

            // １行目を読み込む
            if (csFile.Exist() && 
                (csFile.Open(HySFile.OPEN_MODE.OPEN, 
                             HySFile.READ_WRITE_MODE.READ, 
                             HySFile.DIRECTORY_MODE.NOT_MK_DIR) == 0))
            {
                // Reading happens only if the file exists and Open returns 0. The first line must
                // be exactly two comma-separated fields, the class name and a version, such as
                // HySCSVFileData,1.00; any other header gives -1.
                csFile.ReadText(ref sLine);

                // バージョン情報を取得する。
                // 取得した情報により、ReadNativeFile の処理を切り替える
                sValue = sLine.ToString().Split(',');
                if (sValue.Length == 2)
                {
                    HySString sClassName = new HySString(sValue[0]);
                    HySString sVersion = new HySString(sValue[1]);

                    // GetClassName is virtual, so a subclass requires its own name here and
                    // refuses files written for another class.
                    if (sClassName.Equal(GetClassName()))
                    {
                        lError = ReadCSV(sVersion, csFile);
                    }
                }

                // The file is closed after the header check and any ReadCSV call, whether or not
                // the header matched.
                csFile.Close();
            }

            return lError;
        }

        /// <summary>
        ///		CSV ファイル読み込み
        /// </summary>
        /// <param name="csVerInf">バージョン情報</param>
        /// <param name="csFile">ファイル</param>
        /// <returns>CSV データの行数</returns>
        protected virtual long ReadCSV(HySString csVerInf, HySFile csFile)
        {
            long lNum = 0;

            HySString sLine = new HySString();
            long i = 0;
            String[] sValue;
            double dValue;
            double[] dValues;
            long lDimNum = 0;
            HySTime csTime;

            long lError = -1;

            // 読み込みループ
            while (csFile.ReadText(ref sLine) != 0)
            {
                //1行目(n==0)【ファイル種類の読み込み】
                sValue = sLine.ToString().Split(',');

                //カンマの数＋１のはず
                lDimNum = sValue.LongLength;

                // The first body line sets the kind: COMMON_LINE_DATA unless one of its trimmed
                // cells is exactly 時系列, so 時系列,A,B gives TIME_SERIES_DATA.
                if (i == 0)
                {
                    //デフォルトは共通線形グラフ
                    m_lDataKind = DATA_KIND.COMMON_LINE_DATA;

                    for (long n = 0; n < lDimNum; n++)
                    {
                        string sStr = sValue[n].Trim();
                        //時刻があったら時系列グラフ
                        if (sStr.CompareTo("時系列") == 0)
                        {
                            m_lDataKind = DATA_KIND.TIME_SERIES_DATA;
                            break;
                        }
                    }
                }
                //2行目(n==1)【系列数の読み込み】
                else if (i == 1)
                {
                    m_lSeriesNum = lDimNum > 0 ? lDimNum - 1 : 0;

                    Init();
                }
                //3行目以降【データの読み込み】
                else
                {
                    // Every cell after the first is a value; the row t,1.5,2 gives lNum 2 and
                    // dValues {1.5, 2}.
                    lNum = lDimNum > 0 ? lDimNum - 1 : 0;
                    dValues = new double[lNum];

                    for (long n = 0; n < lNum; ++n)
                    {
                        try
                        {
                            // Double.Parse uses the current culture; an unparsable value logs the
                            // cell and aborts with -1, keeping the rows already added.
                            dValues[n] = Double.Parse(sValue[n + 1]);
                        }
                        catch
                        {
                            HySLog.LogOut(HySLog.DEBUG, "HySCSVFileData::ReadCSV", "catch Exception CreateInstance(" + "Data[" + (n + 1) + "]=" + sValue[n + 1] + ")");

                            return lError;
                        }
                    }

                    // データの種類に応じて、適切に処理を変更する
                    if (m_lDataKind == DATA_KIND.TIME_SERIES_DATA)
                    {
                        // 時刻を取得して、時刻付でデータリストに挿入する
                        try
                        {
                            // For time series the first cell is parsed by HySCalendar.CreateTime.
                            // A row with fewer values than m_lSeriesNum is refused by AddData, and
                            // reading goes on with the next line.
                            csTime = HySCalendar.CreateTime(sValue[0]);
                            AddData(csTime, lNum, dValues);
                        }
                        catch
                        {
                            HySLog.LogOut(HySLog.DEBUG, "HySCSVFileData::ReadCSV", "catch Exception CreateInstance(Time[" + sValue[0] + ")");

                            return lError;
                        }
                    }
                    else // 共通線形の場合
                    {
                        // 基本データを取得して、基本データ付でデータリストに挿入する
                        try
                        {
                            // For common-line data the first cell is parsed as the base value; a
                            // failure here also logs and returns -1.
                            dValue = Double.Parse(sValue[0]);
                            AddData(dValue, lNum, dValues);
                        }
                        catch
                        {
                            HySLog.LogOut(HySLog.DEBUG, "HySCSVFileData::ReadCSV", "catch Exception CreateInstance(BaseData=" + sValue[0] + ")");

                            return lError;
                        }
                    }
                }
                i++;
            }

            // Reaching the end of the file without a parse failure returns 0, not a row count; a
            // file with no data rows also returns 0.
            lError = 0;

            return lError;
        }

        /// <summary>
        ///		クラス名
        /// </summary>
        /// <returns>HySCSVFileData</returns>
        protected virtual HySString GetClassName()
        {
            // Name that the first header field must equal; subclasses override it to claim their
            // own files.
            return new HySString("HySCSVFileData");
        }

        /// <summary>
        ///		逆シリアル化したバージョンを取得する
        /// </summary>
        /// <returns>逆シリアル化したバージョン</returns>
		public string GetDecodedVersion()
		{
			return m_sDecodedVersion;
		}

        /// <summary>
        ///		現バージョンを取得する
        /// </summary>
        /// <returns>現バージョン</returns>
		public string GetNowVersion()
		{
			// Current format version, and the only case the switch in PostDeserialize lists.
			return "1.00";
		}

        /// <summary>
        ///		逆シリアル化したバージョンに現バージョンをセットする
        /// </summary>
		public void SetNowVersion()
		{
			m_sDecodedVersion = GetNowVersion();
		}

        /// <summary>
        ///		バージョンアップを行う
        /// </summary>
		public virtual void PostDeserialize()
		{
			// A stored version that differs from the current one would be converted per case here.
			// 1.00 needs no steps and other values match no case, so both are simply restamped as
			// current.
			if (GetDecodedVersion() != GetNowVersion())
			{
				switch(GetDecodedVersion())
				{
					case "1.00":
						break;
				}

				SetNowVersion();
			}
		}

        /// <summary>
        ///		OnDeserialization オーバーライド（逆シリアル化直後にコール）
        /// </summary>
        /// <param name="csObj">オブジェクト</param>
        void IDeserializationCallback.OnDeserialization(System.Object csObj)
	    {
	        // The formatter calls this after the whole object graph is rebuilt, so the version
	        // field already holds the stored value.
	        PostDeserialize();
	    }
    }
}
