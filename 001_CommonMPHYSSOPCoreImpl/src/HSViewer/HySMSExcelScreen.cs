/*
 * Exports simulation result data to Excel through late-bound COM automation, acting as the
 * Excel-kind screen in the viewer's event framework. EventCallback stores the container, control
 * info, ID list and stock data list in fields. On an update notice, RenewScreen passes them to
 * ExcelOutComs_Outdata. That method calls CreateDataTable per selected data set to merge its time
 * series by time into a temporary CSV written by CSVOutPut, then opens each file in a visible
 * Excel instance. ExcelOutComs saves one supplied table as a workbook, and ExcelImegePut saves an
 * image into one. The temporary CSV paths under the home directory are shared state, deleted
 * before each run and later checked by existence.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using CommonMP.HYSSOP.Interface.HSTools;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSViewer;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSBusiProc;
using CommonMP.HYSSOP.CoreImpl.HSTools;


namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
    /// <summary>
    /// Excel-output screen. The lifecycle overrides Initialize, Terminate, ShowScreen, HideScreen,
    /// InitiateScreen and SetViewForm have empty bodies, so all work happens when events arrive or
    /// when the export methods are called directly.
    /// </summary>
    public class HySMSExcelScreen : HySScreenBase
    {
        /// <summary>
        /// Temporary CSV for time-keyed series, appended to the home directory path. ExcelOutComs
        /// and CreateDataTable delete it before writing, and later code treats its existence as
        /// meaning time-series output was produced by the current call.
        /// </summary>
        public static readonly string TIMESREISTMP_PASS = @"\Temp\TimeSreisTmp.csv";
        /// <summary>
        /// Temporary CSV for rows keyed by a numeric value instead of a time. ExcelOutComs writes
        /// it when its IsSreis flag is false, and the Excel steps pick it up by existence just like
        /// the time-series file.
        /// </summary>
        public static readonly string NUMBERTMP_PASS    = @"\Temp\NumBerTmp.csv";
        /// <summary>
        /// Header of the first column when rows are keyed by date and time; CreateDataTable also
        /// uses it as the sort key before writing the CSV.
        /// </summary>
        public static readonly string TIME_ITEM_HEAD    = "Time";
        /// <summary>
        /// Header of the first column when rows are keyed by a double value rather than a time.
        /// </summary>
        public static readonly string XAXIS_ITEM_HEAD   = "Value";
        /// <summary>
        /// Prefix of the value columns, numbered from 1: Data1, Data2 and so on. Source tables
        /// handed to ExcelOutComs must use the same names, because values are read by this prefix
        /// plus the column number.
        /// </summary>
        public static readonly string DATA_ITEM_HEAD    = "Data";
        
        /// <summary>
        /// Display container last received by EventCallback. It persists across events, so an
        /// update notice without sub data reuses it.
        /// </summary>
        protected HySContainer m_csContainer = null;
        /// <summary>
        /// Stock data list taken from the container on an update notice; RenewScreen exports it,
        /// and ExcelOutComs_Outdata calls GetCount on it, so it must be set before a renew.
        /// </summary>
        protected HySStockDataList m_csStockDataList = null;
        /// <summary>
        /// Written by CreateDataTable for each stock data item it visits, so after that call it
        /// holds the last item reached by the cursor loop.
        /// </summary>
        protected HySStockData m_csStockData;
        /// <summary>
        /// Display control info read from the container. SetDispEventData and the close-notice
        /// branch both dereference or test it.
        /// </summary>
        protected HySDispBusiProcedureCtlInfo m_csDBPCtlInfo;
        /// <summary>
        /// Per-data-set selection flags from the control info. RenewScreen passes it on, and its
        /// entries are compared with a HySString holding "true" to pick the data sets to export.
        /// </summary>
        protected ArrayList m_csIDList;

        #region 初期化、終了化、表示、非表示

        /// <summary>
        /// Identifies this screen as the Excel form kind. CloseScreen sends it as event data, and
        /// CreateDataTable passes it to the cell data conversion.
        /// </summary>
        public override HySKind GetViewKind()
        {
            return HySDefine.DISP_FORM_EXCEL;
        }

        // 指定プレゼンテーション名に属するかどうか
        public override bool EqualViewKind(HySKind csViewKindID)
        {
            return HySDefine.DISP_FORM_EXCEL.Equals(csViewKindID);
        }
        
        // 初期化
        public override void Initialize()
        {
        }

        // 終了
        public override void Terminate()
        {
        }

        // 表示
        public override void ShowScreen()
        {
        }

        // 非表示
        public override void HideScreen()
        {

        }
        #endregion

        /// <summary>
        /// Exports whatever the fields hold. The stock data list and ID list must already have been
        /// stored by EventCallback's update branch, because the export indexes the ID list once for
        /// each stock data item.
        /// </summary>
        public override void RenewScreen()
        {
            ExcelOutComs_Outdata(m_csIDList, m_csStockDataList, m_csContainer);
        }

        /// <summary>
        /// Posts a close-screen notice to the viewer object. The notice is tagged with this
        /// screen's simulation kind, its ID and the Excel view kind, so the receiver can tell which
        /// screen asked to close.
        /// </summary>
        public override void CloseScreen()
        {
            HySEventObject csEventObject = new HySEventObject(HySSysEvent.OBJID_VIEWER, HySEventObject.CMND_CLOSE_SCREEN);

            csEventObject.SetToSimKind(m_csSimKindID);
            csEventObject.SetSuppID(m_csID);
            csEventObject.SetData(this.GetViewKind());
            csEventObject.SetSubEventNo(HySDispDefine.NOTICE_SCREEN_CLOSE);

            this.PutEvent(csEventObject);
        }

        public override void InitiateScreen()
        {

        }

        /// <summary>
        /// Updates the stored state from an incoming event and may trigger an export and a close
        /// request. It returns true in all cases. Command numbers other than the two tested below
        /// change nothing.
        /// </summary>
        public override bool EventCallback(HySSysEvent csEvent)
        {
            bool bRet = true;

            // The cast requires a HySEventObject; any other HySSysEvent makes it throw
            // InvalidCastException before any state changes.
            HySEventObject csEventObject = (HySEventObject)csEvent;

            long lEventNo = csEventObject.GetEventNo();
            long lSuppID = csEventObject.GetSuppID();
            HySObjectKind csToSimKind = (HySObjectKind)csEventObject.GetToSimKind();

            long lSubEventNo = csEventObject.GetSubEventNo();

            // A display-screen command only swaps the container and control info. It leaves the ID
            // list and stock data list as they were.
            if (lEventNo == HySEventObject.CMND_DISP_SCREEN)
            {
                //画面表示に必要な情報の更新
                m_csContainer = csEventObject.GetSubData() as HySContainer;
                // The container was replaced by the sub data, becoming null if that is not a
                // HySContainer. The is test is false both for null and for containers that are not
                // HySDataContainer, and then the control info is left unchanged.
                if (m_csContainer is HySDataContainer)
                {
                    m_csDBPCtlInfo = m_csContainer.GetData(HySDispDefine.DISPCTL_INFO_KEYS) as HySDispBusiProcedureCtlInfo;
                }
            }
            else if (lEventNo == HySEventObject.CMND_DISPLY_COMMON )
            {
                // Update notice: refresh state, export, wait, then request closing. The order
                // matters because RenewScreen reads the fields set just above.
                if (lSubEventNo == HySDispDefine.NOTICE_SCREEN_UPDATE) 
                {
                    //親データが渡されていたら上書き
                    HySContainer wk_csCont = csEventObject.GetSubData() as HySContainer;
                    // Without sub data the stored container is kept and read again, so repeated
                    // update notices export the same data.
                    if( wk_csCont != null )
                    {
                        m_csContainer = wk_csCont;
                    }

                    if (m_csContainer is HySDataContainer)
                    {
                        m_csDBPCtlInfo = m_csContainer.GetData(HySDispDefine.DISPCTL_INFO_KEYS) as HySDispBusiProcedureCtlInfo;
                        // When the container has no control info, the previous ID list is kept and
                        // paired with the newly read stock data list.
                        if (m_csDBPCtlInfo != null)
                        {
                            m_csIDList = m_csDBPCtlInfo.GetIDList();
                        }
                        // The stock data list is replaced on every update that reaches here, and
                        // becomes null when the container lacks it, because the as cast yields
                        // null.
                        m_csStockDataList = m_csContainer.GetData(HySDispDefine.STOCKDATALIST_KEYS) as HySStockDataList;
                    }

                    //セットアップ画面の描画
                    this.RenewScreen();

                    // Blocks the handling thread for 1000 ms after the export returns and before
                    // the close notice is posted.
                    Thread.Sleep(1000);
                    //画面クローズ
                    this.CloseScreen();

                }
                else if (lSubEventNo == HySDispDefine.NOTICE_SCREEN_CLOSE)
                {
                    // Close notice: the screen requests its own close when the control info
                    // reports zero or fewer child screens, or exactly one child that is not the
                    // search-condition screen. With a search-condition child, or two or more
                    // children, it stays open.
                    if (m_csContainer is HySDataContainer)
                    {
                        m_csDBPCtlInfo = m_csContainer.GetData(HySDispDefine.DISPCTL_INFO_KEYS) as HySDispBusiProcedureCtlInfo;
                        if (m_csDBPCtlInfo != null)
                        {
                            if (m_csDBPCtlInfo.GetChildCount() <= 0)
                            {
                                //出力で子画面が無い場合は出力画面を閉じる
                                CloseScreen();
                            }
                            else
                            {
                                //子画面の数が1つで画面種類が検索条件画面でない場合は出力画面を閉じる
                                if (m_csDBPCtlInfo.GetChildCount() == 1)
                                {
                                    // The single child is looked up with index 1, so child screens
                                    // are numbered from 1 for this call.
                                    if (!m_csDBPCtlInfo.GetChildScreenKind(1).Equals(HySDefine.DISP_FORM_SEARCH_CONDITION))
                                    {
                                        CloseScreen();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Runs the event through EventCallback, then posts a follow-up request for the
        /// search-condition form to the business procedure object. In the "latest, no search
        /// condition screen" parent mode it sends a display-common command asking for the
        /// calculation result data list. Otherwise it sends a display-screen command with the
        /// result-selection notice.
        /// </summary>
        public override void SetDispEventData(HySSysEvent csEvent)
        {
            EventCallback(csEvent);
            // m_csDBPCtlInfo must be non-null after EventCallback. If no control info was ever
            // read from a container, this dereference throws NullReferenceException and no
            // follow-up event is sent.
            if (m_csDBPCtlInfo.GetParentsScreenMode() == HySDispDefine.NOTICE_NO_SEARCH_CONDITION_SCREEN_LATEST)
            {
                HySEventObject csNextEventObject = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, HySEventObject.CMND_DISPLY_COMMON);
                csNextEventObject.SetToSimKind(m_csSimKindID);
                csNextEventObject.SetSuppID(m_csID);
                csNextEventObject.SetData(HySDefine.DISP_FORM_SEARCH_CONDITION);
                csNextEventObject.SetSubEventNo(HySDispDefine.NOTICE_CALC_RESULT_DATA_LIST_REQUEST);
                PutEvent(csNextEventObject);
            }
            else
            {
                HySEventObject csNextEventObject = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, HySEventObject.CMND_DISP_SCREEN);
                csNextEventObject.SetToSimKind(m_csSimKindID);
                csNextEventObject.SetSuppID(m_csID);
                csNextEventObject.SetData(HySDefine.DISP_FORM_SEARCH_CONDITION);
                csNextEventObject.SetSubEventNo(HySDispDefine.NOTICE_ONLY_RESULT_SELECTION_NOTIFICATION);
                PutEvent(csNextEventObject);
            }
        }

        public override void SetViewForm(HySViewForm csViewForm)
        {

        }

        /// <summary>
        /// Writes one table from csIDList to a temporary CSV and saves it as a one-sheet workbook
        /// named csSaveFileName. Element 0 must be a DataTable with a TimeData key column and
        /// columns Data1..DataN. Element 1 is a bool choosing time keys (true) or value keys
        /// (false). An optional element 2 is a DataTable of item names. Excel failures quit Excel
        /// and are rethrown.
        /// </summary>
        public virtual void ExcelOutComs(ArrayList csIDList, HySStockDataList csStockDataList, HySContainer csContainer,HySString csSaveFileName)
        {
            ArrayList csWaitIDList = new ArrayList();

            //Temp設定
            string pass = HySEnvInf.GetHomeDirectory().ToString() + TIMESREISTMP_PASS;
            // Both temp files are cleared first so the existence checks further down reflect only
            // this call's output. If either file cannot be deleted, the failure is logged and the
            // method returns without creating a workbook.
            if (File.Exists(pass))
            {
                try
                {
                    File.Delete(pass);
                }
                catch
                {
                    // ファイル削除失敗
                    HySLog.LogOut(HySLog.ONLINE, "HySMSExcelScreen", "ファイルが使用中です（" + pass + "）");
                    return;
                }
            }
            pass = HySEnvInf.GetHomeDirectory().ToString() + NUMBERTMP_PASS;
            if (File.Exists(pass))
            {
                try
                {
                    File.Delete(pass);
                }
                catch
                {
                    // ファイル削除失敗
                    HySLog.LogOut(HySLog.ONLINE, "HySMSExcelScreen", "ファイルが使用中です（" + pass + "）");
                    return;
                }
            }
            //Dataセット作成
            if (csIDList != null && csIDList.Count >= 2)
            {
                // Needs at least two elements. With a null or shorter list no CSV is written, and
                // since both temp files were just removed, no workbook is created either.
                List<string> ColumnsNameList = new List<string>();
                //Data用
                DataTable csStockTable = csIDList[0] as DataTable;
                // Unboxing throws InvalidCastException if element 1 is not a bool.
                bool IsSreis = (bool)csIDList[1];
                // If element 0 is not a DataTable nothing is written, so again no temp file exists
                // and the Excel part is skipped.
                if (csStockTable != null)
                {
                    //Excel用
                    DataTable csSreisDataTable = new DataTable();
                    // Column 0 of the output is the key: a DateTime Time column for time series,
                    // or a double Value column otherwise. The value columns follow once their
                    // names are settled.
                    if (IsSreis)
                    {
                        csSreisDataTable.Columns.Add(TIME_ITEM_HEAD, typeof(DateTime));
                    }
                    else
                    {
                        csSreisDataTable.Columns.Add(XAXIS_ITEM_HEAD, typeof(double));
                    }
                    // Default names start at Data1 for source column 1, because source column 0
                    // holds the key. Example: source columns TimeData, Data1, Data2 give the names
                    // Data1 and Data2.
                    for (int Num = 1; Num < csStockTable.Columns.Count; Num++)
                    {
                        ColumnsNameList.Add(DATA_ITEM_HEAD + Num.ToString());
                    }
                    if (csIDList.Count == 3)
                    {
                        DataTable csItemTable = csIDList[2] as DataTable;
                        if (csItemTable != null)
                        {
                            // Item table row Num renames output column Num, and row 0 is skipped
                            // to match the key column. Example: rows 1 and 2 with ItemName Flow
                            // and Level rename Data1 and Data2. The item table must not have more
                            // rows than the source table has columns, or the list index throws.
                            // Two equal names make Columns.Add throw DuplicateNameException.
                            for (int Num = 1; Num < csItemTable.Rows.Count; Num++)
                            {
                                ColumnsNameList[Num-1] = csItemTable.Rows[Num]["ItemName"].ToString();
                            }
                        }
                    }

                    // Every value column is typed double, so the source Data cells must hold
                    // numbers or DBNull for the row assignments below to succeed.
                    for (int Num = 1; Num < csStockTable.Columns.Count; Num++)
                    {
                        csSreisDataTable.Columns.Add(ColumnsNameList[Num-1], typeof(double));
                    }
                    // One HySTime is reused for every row; SetTime loads each row's stored double
                    // into it before it is formatted.
                    HySTime wkTime = new HySTime(0);

                    DataRow newRow = null;
                    for (int Num = 0; Num < csStockTable.Rows.Count; Num++)
                    {
                        //数列データを取り出して格納
                        newRow = csSreisDataTable.NewRow();
                        if (IsSreis)
                        {
                            // The TimeData double becomes a HySTime, is turned into text by
                            // HySCalendar in the lSW_YEAR format, and is parsed back with
                            // DateTime.Parse under the current culture. The cast needs the cell to
                            // hold a boxed double.
                            wkTime.SetTime((double)csStockTable.Rows[Num]["TimeData"]);
                            newRow[TIME_ITEM_HEAD] = System.DateTime.Parse(HySCalendar.GetString(wkTime, HySCalendar.FORMAT.lSW_YEAR).ToString());
                        }
                        else
                        {
                            // For value-keyed output the raw TimeData double is copied as the key
                            // unchanged.
                            newRow[XAXIS_ITEM_HEAD] = (double)csStockTable.Rows[Num]["TimeData"];
                        }
                        // Output column jNum, counted from 1 after the key, is filled from source
                        // column Data plus jNum. The source names must follow that pattern even
                        // when the output columns were renamed from the item table.
                        for (int jNum = 1; jNum < csSreisDataTable.Columns.Count; jNum++)
                        {
                            newRow[ColumnsNameList[jNum-1]] = csStockTable.Rows[Num][DATA_ITEM_HEAD + jNum.ToString()];
                        }
                        csSreisDataTable.Rows.Add(newRow);
                    }
                    // Only one of the two temp files is written per call, chosen by the flag, so
                    // at most one sheet reaches the workbook below.
                    if (IsSreis)
                    {
                        CSVOutPut(csSreisDataTable, TIMESREISTMP_PASS);
                    }
                    else
                    {
                        CSVOutPut(csSreisDataTable, NUMBERTMP_PASS);
                    }
                    csSreisDataTable = null;
                }
                ColumnsNameList = null;
            }

            //一枚のSheetとして取り扱う為、数量と数列をファイルを分けて処理する

            string Timeexcelfilename = HySEnvInf.GetHomeDirectory().ToString() + TIMESREISTMP_PASS;
            string Numexcelfilename = HySEnvInf.GetHomeDirectory().ToString() + NUMBERTMP_PASS;
            // Count is the number of temp files present, 0 to 2, and Excel is started only when it
            // is above zero.
            int Count = 0;
            Count += (File.Exists(Timeexcelfilename)) ? 1 : 0;       //時刻数列情報
            Count += (File.Exists(Numexcelfilename)) ? 1 : 0;        //座標数列情報

            if (Count > 0)
            {
                object objXL = null;
                object csObject = null;
                object wkWorkbooks = null;
                object wkWorksheets = null;
                object objWS1 = null;
                object wkObj = null;
                object wkWorksheets2 = null;
                object wkObj_Copy = null;
                // objXLにExcelオブジェクトを作る
                try
                {
                    // Excel is bound at run time by ProgID, so every member below is reached
                    // through InvokeMember. If the ProgID is not registered, GetTypeFromProgID
                    // returns null, CreateInstance throws, and the catch quits nothing and
                    // rethrows.
                    Type objectType = Type.GetTypeFromProgID("Excel.Application");
                    objXL = Activator.CreateInstance(objectType);

                    // Sheet数を補正
                    Object[] parametersA = new Object[1];
                    // New workbooks are created with exactly one sheet, so sheet 1 of the added
                    // workbook is its only sheet.
                    parametersA[0] = 1;
                    objXL.GetType().InvokeMember(
                        "SheetsInNewWorkBook",
                        BindingFlags.SetProperty,
                        null,
                        objXL,
                        parametersA);


                    // 全体⇒Excel起動　で立ち上がるのはブック１、ブック２
                    // ここでその下のWorksheets下にsheetを作成
                    wkWorkbooks = objXL.GetType().InvokeMember(
                        "Workbooks",
                        BindingFlags.GetProperty,
                        null,
                        objXL,
                        null);

                    //ブックを追加(上位add)
                    csObject = wkWorkbooks.GetType().InvokeMember(
                        "Add",
                        BindingFlags.InvokeMethod,
                        null,
                        wkWorkbooks,
                        null);

                    //シート新設(下位Add)
                    wkWorksheets = csObject.GetType().InvokeMember(
                        "Worksheets",
                        BindingFlags.GetProperty,
                        null,
                        csObject,
                        null);

                    // Count is reused as the target sheet position. It starts at 1 and moves on by
                    // one after the time-series sheet has been copied.
                    Count = 1;
                    //時刻数列ファイルを貼り付ける
                    if (File.Exists(Timeexcelfilename))
                    {
                        try
                        {
                            parametersA = new Object[1];
                            parametersA[0] = Count;

                            // Fetches the target sheet of the new workbook; it becomes the Before
                            // argument of the Copy call below.
                            objWS1 = wkWorksheets.GetType().InvokeMember(
                                        "Item",
                                        BindingFlags.GetProperty,
                                        null,
                                        wkWorksheets,
                                        parametersA);


                            parametersA = new Object[1];
                            // The CSV is opened as a second workbook through the same Workbooks
                            // collection, so both workbooks live in one Excel instance.
                            parametersA[0] = Timeexcelfilename;
                            //ここでシート１の内容を書いたExcelのbookに新規bookをopenする
                            wkObj = wkWorkbooks.GetType().InvokeMember(
                                                    "Open",
                                                    BindingFlags.InvokeMethod,
                                                    null,
                                                    wkWorkbooks,
                                                    parametersA);

                            wkWorksheets2 = wkObj.GetType().InvokeMember(
                                      "Worksheets",
                                      BindingFlags.GetProperty,
                                      null,
                                      wkObj,
                                      null);

                            parametersA = new Object[1];
                            parametersA[0] = 1;
                            // A workbook opened from a CSV has one sheet, taken here as item 1.
                            wkObj_Copy = wkWorksheets2.GetType().InvokeMember(
                                        "Item",
                                        BindingFlags.GetProperty,
                                        null,
                                        wkWorksheets2,
                                        parametersA);



                            // Copy(Before, After) with only Before set places the CSV sheet in
                            // front of the target sheet of the new workbook; Missing.Value leaves
                            // After unspecified.
                            parametersA = new Object[2];
                            parametersA[0] = objWS1;
                            parametersA[1] = System.Reflection.Missing.Value;
                            wkObj_Copy.GetType().InvokeMember(
                                    "Copy",
                                    BindingFlags.InvokeMethod,
                                    null,
                                    wkObj_Copy,
                                    parametersA);

                            // 上書き確認を無効にする
                            parametersA = new Object[1];
                            // Alerts are turned off only around closing the CSV workbook and are
                            // switched back on straight afterwards.
                            parametersA[0] = false;
                            objXL.GetType().InvokeMember(
                                    "DisplayAlerts",
                                    BindingFlags.SetProperty,
                                    null,
                                    objXL,
                                    parametersA);


                            //ここで使っていたブックを閉じる
                            parametersA = new Object[1];
                            parametersA[0] = Timeexcelfilename;
                            wkObj.GetType().InvokeMember(
                                        "Close",
                                        BindingFlags.InvokeMethod,
                                        null,
                                        wkObj,
                                        parametersA);

                            // 上書き確認を有効にする
                            parametersA = new Object[1];
                            parametersA[0] = true;
                            objXL.GetType().InvokeMember(
                                    "DisplayAlerts",
                                    BindingFlags.SetProperty,
                                    null,
                                    objXL,
                                    parametersA);


                            Count++;

                        }
                        finally
                        {
                            // Each reference taken in this block is released in reverse order of
                            // acquisition, even when a call fails. The variables are then nulled
                            // because the numeric block below reuses them.
                            if (wkObj_Copy != null)
                            {
                                // ワークシートの解放
                                Marshal.ReleaseComObject(wkObj_Copy);
                                wkObj_Copy = null;
                            }
                            if (wkWorksheets2 != null)
                            {
                                // ワークシートの解放
                                Marshal.ReleaseComObject(wkWorksheets2);
                                wkWorksheets2 = null;
                            }
                            if (wkObj != null)
                            {
                                // ワークブックの解放
                                Marshal.ReleaseComObject(wkObj);
                                wkObj = null;
                            }
                            if (objWS1 != null)
                            {
                                // ワークシートの解放
                                Marshal.ReleaseComObject(objWS1);
                                objWS1 = null;
                            }
                        }
                    }
                    //数値ファイルを貼り付ける
                    if (File.Exists(Numexcelfilename))
                    {
                        // The numeric CSV goes through the same steps as the time-series one,
                        // targeting sheet position Count: 2 if the time-series sheet was copied
                        // first, 1 otherwise.
                        try
                        {
                            parametersA = new Object[1];
                            parametersA[0] = Count;

                            objWS1 = wkWorksheets.GetType().InvokeMember(
                                        "Item",
                                        BindingFlags.GetProperty,
                                        null,
                                        wkWorksheets,
                                        parametersA);

                            parametersA = new Object[1];
                            parametersA[0] = Numexcelfilename;
                            //ここでシート１の内容を書いたExcelのbookに新規bookをopenする
                            wkObj = wkWorkbooks.GetType().InvokeMember(
                                                    "Open",
                                                    BindingFlags.InvokeMethod,
                                                    null,
                                                    wkWorkbooks,
                                                    parametersA);

                            wkWorksheets2 = wkObj.GetType().InvokeMember(
                                      "Worksheets",
                                      BindingFlags.GetProperty,
                                      null,
                                      wkObj,
                                      null);

                            parametersA = new Object[1];
                            parametersA[0] = 1;
                            wkObj_Copy = wkWorksheets2.GetType().InvokeMember(
                                        "Item",
                                        BindingFlags.GetProperty,
                                        null,
                                        wkWorksheets2,
                                        parametersA);

                            parametersA = new Object[2];
                            parametersA[0] = objWS1;
                            parametersA[1] = System.Reflection.Missing.Value;
                            wkObj_Copy.GetType().InvokeMember(
                                    "Copy",
                                    BindingFlags.InvokeMethod,
                                    null,
                                    wkObj_Copy,
                                    parametersA);

                            // 上書き確認を無効にする
                            parametersA = new Object[1];
                            parametersA[0] = false;
                            objXL.GetType().InvokeMember(
                                    "DisplayAlerts",
                                    BindingFlags.SetProperty,
                                    null,
                                    objXL,
                                    parametersA);


                            //ここで使っていたブックを閉じる
                            parametersA = new Object[1];
                            parametersA[0] = Numexcelfilename;
                            wkObj.GetType().InvokeMember(
                                        "Close",
                                        BindingFlags.InvokeMethod,
                                        null,
                                        wkObj,
                                        parametersA
                                        );

                            // 上書き確認を有効にする
                            parametersA = new Object[1];
                            parametersA[0] = true;
                            objXL.GetType().InvokeMember(
                                    "DisplayAlerts",
                                    BindingFlags.SetProperty,
                                    null,
                                    objXL,
                                    parametersA);
                        }
                        finally
                        {
                            if (wkObj_Copy != null)
                            {
                                // ワークシートの解放
                                Marshal.ReleaseComObject(wkObj_Copy);
                                wkObj_Copy = null;
                            }
                            if (wkWorksheets2 != null)
                            {
                                // ワークシートの解放
                                Marshal.ReleaseComObject(wkWorksheets2);
                                wkWorksheets2 = null;
                            }
                            if (wkObj != null)
                            {
                                // ワークブックの解放
                                Marshal.ReleaseComObject(wkObj);
                                wkObj = null;
                            }
                            if (objWS1 != null)
                            {
                                // ワークシートの解放
                                Marshal.ReleaseComObject(objWS1);
                                objWS1 = null;
                            }

                        }
                    }


                    // 同じファイルが存在したら、上書きする前に削除を行う.
                    if (File.Exists(csSaveFileName.ToString()))
                    {
                        // The existing output file is removed so SaveAs writes a new file. A
                        // locked file makes File.Delete throw, and the catch quits Excel and
                        // rethrows.
                        File.Delete(csSaveFileName.ToString());
                    }

                    //ここでシート１の内容を書いたExcelのbookを新規一枚で保存する
                    parametersA = new Object[1];
                    // SaveAs receives only the path. The new workbook is then closed with false,
                    // so no save prompt appears, and Excel is quit, leaving no window behind on
                    // success.
                    parametersA[0] = csSaveFileName.ToString();
                    csObject.GetType().InvokeMember(
                                            "SaveAs",
                                            BindingFlags.InvokeMethod,
                                            null,
                                            csObject,
                                            parametersA
                        );

                    parametersA = new Object[1];
                    parametersA[0] = false;
                    csObject.GetType().InvokeMember(
                                "Close",
                                BindingFlags.InvokeMethod,
                                null,
                                csObject,
                                parametersA
                                );



                    /*
                     *  Excelアプリケーション終了
                     */
                    objXL.GetType().InvokeMember(
                             "Quit",
                             BindingFlags.InvokeMethod,
                             null,
                             objXL,
                             null
                         );


                }
                catch
                {
                    // Any failure quits Excel and is passed on, so the caller learns that no
                    // workbook was saved.
                    if (objXL != null)
                    {
                        //Excelアプリケーション終了
                        objXL.GetType().InvokeMember(
                                 "Quit",
                                 BindingFlags.InvokeMethod,
                                 null,
                                 objXL,
                                 null
                             );
                    }
                    throw;
                }
                finally
                {
                    // The outer references are released whether the export succeeded or failed,
                    // from the sheets collection up to the application object.
                    if (wkWorksheets != null)
                    {
                        // ワークシートの解放
                        Marshal.ReleaseComObject(wkWorksheets);
                        wkWorksheets = null;
                    }
                    if (csObject != null)
                    {
                        // ワークブックの解放
                        Marshal.ReleaseComObject(csObject);
                        csObject = null;
                    }
                    if (wkWorkbooks != null)
                    {
                        // ワークブックの解放
                        Marshal.ReleaseComObject(wkWorkbooks);
                        wkWorkbooks = null;
                    }
                    if (objXL != null)
                    {
                        // Excelアプリケーションの解放
                        Marshal.ReleaseComObject(objXL);
                        objXL = null;
                    }

                }
            }
        }

        #region 画面要素作成

        /// <summary>
        /// Shows each selected data set in its own Excel window. For each index whose csIDList
        /// entry equals "true", it runs CreateDataTable on that one data set and gathers the files
        /// produced. It then opens a new visible Excel instance per file. csIDList must hold
        /// HySString entries at least as long as csStockDataList, which must be non-null.
        /// </summary>
        public virtual void ExcelOutComs_Outdata(
            ArrayList csIDList,                     //Viewのチェックボタンデータ
            HySStockDataList csStockDataList,       //外部読込情報
            HySContainer csContainer                //表示情報
        )
        {
            HySString IsUse = new HySString("true");
            ArrayList csWaitIDList = new ArrayList();
            ArrayList FileNames = new ArrayList();

            //Targetとなる情報の抜き出し（これをしないと別タスク情報の混同により、タブの位置が合わなくなる）
            HySStockDataList TempStockDataList = new HySStockDataList();

            // データ群の数分
            for (long Num = 0; Num < csStockDataList.GetCount(); Num++)
            {
                // Example: with flags "true", "false", "true", data sets 0 and 2 are exported one
                // after another. The lists are cleared each time, so data set 2 never sees rows
                // from data set 0.
                if (((HySString)csIDList[(int)Num]).Equals(IsUse))
                {

                    //全て初期設定
                    csWaitIDList.Clear();
                    FileNames.Clear();
                    TempStockDataList.Clear();

                    //選択されたデータ情報のみ出力
                    csWaitIDList.Add(csIDList[(int)Num]);
                    // The single-entry lists make index 0 inside CreateDataTable refer to this
                    // data set in both the ID list and the stock list.
                    TempStockDataList.AddLast(csStockDataList.GetData(Num));
                    // CreateDataTable may already have added the saved file names of external data
                    // to FileNames. The temp CSV paths found afterwards are appended after them.
                    CreateDataTable(csWaitIDList, TempStockDataList, csContainer, FileNames);

                    string pass = HySEnvInf.GetHomeDirectory().ToString() + TIMESREISTMP_PASS;
                    if (File.Exists(pass))
                    {
                        // Clone on a string returns the same string typed as object, so the list
                        // holds strings, and the (string) casts below rely on that.
                        FileNames.Add(pass.Clone());
                    }
                    pass = HySEnvInf.GetHomeDirectory().ToString() + NUMBERTMP_PASS;
                    if (File.Exists(pass))
                    {
                        FileNames.Add(pass.Clone());
                    }

                    int Count = FileNames.Count;

                    if (Count > 0)
                    {
                        // A separate Excel instance is started for each file, so two files open
                        // two Excel windows.
                        for (int Num2 = 0; Num2 < Count; Num2++)
                        {
                            object excelApp = null;
                            object wkWorkbook_over = null;
                            object wkWorkbooks = null;
                            object wkWorksheets = null;
                            object objWS1 = null;
                            object wkObj = null;
                            object wkWorksheets2 = null;
                            object wkObj_Copy = null;

                            // A listed file that no longer exists is skipped without starting
                            // Excel.
                            if (File.Exists((string)FileNames[Num2]))
                            {
                                try
                                {

                                    // Excelアプリケーションオブジェクト作成
                                    // objXLにExcelオブジェクトを作る
                                    Type objectType = Type.GetTypeFromProgID("Excel.Application");
                                    excelApp = Activator.CreateInstance(objectType);

                                    //シートの数 Excel2007以前は3を設定
                                    Object[] parametersA = new Object[1];
                                    parametersA[0] = 1;
                                    excelApp.GetType().InvokeMember(
                                        "SheetsInNewWorkBook",
                                        BindingFlags.SetProperty,
                                        null,
                                        excelApp,
                                        parametersA
                                    );

                                    // 全体⇒Excel起動　で立ち上がるのはブック１、ブック２
                                    // ここでその下のWorksheets下にsheetを作成
                                    wkWorkbooks = excelApp.GetType().InvokeMember(
                                        "Workbooks",
                                        BindingFlags.GetProperty,
                                        null,
                                        excelApp,
                                        null
                                    );

                                    //ブックを追加(上位add)
                                    wkWorkbook_over = wkWorkbooks.GetType().InvokeMember(
                                        "Add",
                                        BindingFlags.InvokeMethod,
                                        null,
                                        wkWorkbooks,
                                        null
                                    );

                                    //シート新設(下位Add)
                                    wkWorksheets = wkWorkbook_over.GetType().InvokeMember(
                                        "Worksheets",
                                        BindingFlags.GetProperty,
                                        null,
                                        wkWorkbook_over,
                                        null
                                    );


                                    //シート取得後、copyする

                                    //シートを作る
                                    try
                                    {

                                        parametersA = new Object[1];
                                        parametersA[0] = Count;

                                        objWS1 = wkWorksheets.GetType().InvokeMember(
                                                    "Item",
                                                    BindingFlags.GetProperty,
                                                    null,
                                                    wkWorksheets,
                                                    parametersA);

                                        parametersA = new Object[1];
                                        parametersA[0] = ((string)FileNames[Num2]);
                                        //ここでシート１の内容を書いたExcelのbookに新規bookをopenする
                                        wkObj = wkWorkbooks.GetType().InvokeMember(
                                                    "Open",
                                                    BindingFlags.InvokeMethod,
                                                    null,
                                                    wkWorkbooks,
                                                    parametersA
                                                    );

                                        wkWorksheets2 = wkObj.GetType().InvokeMember(
                                                "Worksheets",
                                                BindingFlags.GetProperty,
                                                null,
                                                wkObj,
                                                null);


                                        parametersA = new Object[1];
                                        parametersA[0] = 1;
                                        wkObj_Copy = wkWorksheets2.GetType().InvokeMember(
                                                    "Item",
                                                    BindingFlags.GetProperty,
                                                    null,
                                                    wkWorksheets2,
                                                    parametersA);

                                        parametersA = new Object[2];
                                        parametersA[0] = objWS1;
                                        parametersA[1] = System.Reflection.Missing.Value;
                                        // As in ExcelOutComs, the CSV's first sheet is copied in
                                        // front of the target sheet of the new workbook. The CSV
                                        // workbook is then closed with alerts suppressed.
                                        wkObj_Copy.GetType().InvokeMember(
                                                "Copy",
                                                BindingFlags.InvokeMethod,
                                                null,
                                                wkObj_Copy,
                                                parametersA);


                                        // 上書き確認を無効にする
                                        parametersA = new Object[1];
                                        parametersA[0] = false;
                                        excelApp.GetType().InvokeMember(
                                                "DisplayAlerts",
                                                BindingFlags.SetProperty,
                                                null,
                                                excelApp,
                                                parametersA);

                                        //ここで使っていたブックを閉じる
                                        parametersA = new Object[1];
                                        parametersA[0] = (string)FileNames[Num2];

                                        wkObj.GetType().InvokeMember(
                                                    "Close",
                                                    BindingFlags.InvokeMethod,
                                                    null,
                                                    wkObj,
                                                    parametersA);

                                        // 上書き確認を有効にする
                                        parametersA = new Object[1];
                                        parametersA[0] = true;
                                        excelApp.GetType().InvokeMember(
                                                "DisplayAlerts",
                                                BindingFlags.SetProperty,
                                                null,
                                                excelApp,
                                                parametersA);

                                        //シートを開いて出しておく
                                        //Visableをtrueにする
                                        parametersA = new Object[1];
                                        parametersA[0] = true;
                                        // Unlike ExcelOutComs, nothing is saved and Excel is not
                                        // quit on success. The application is made visible and
                                        // left running for the user.
                                        excelApp.GetType().InvokeMember(
                                                    "Visible",
                                                    BindingFlags.SetProperty,
                                                    null,
                                                    excelApp,
                                                    parametersA);

                                        parametersA = new Object[1];
                                        parametersA[0] = 1;
                                        // Sheet 1 of the new workbook is fetched again and
                                        // activated, so it is the sheet shown when the window
                                        // appears.
                                        objWS1 = wkWorksheets.GetType().InvokeMember(
                                                    "Item",
                                                    BindingFlags.GetProperty,
                                                    null,
                                                    wkWorksheets,
                                                    parametersA
                                                    );

                                        objWS1.GetType().InvokeMember(
                                                "Activate",
                                                BindingFlags.InvokeMethod,
                                                null,
                                                objWS1,
                                                null
                                            );

                                        //終了後データクリアのキー送信 
                                        parametersA = new Object[1];
                                        parametersA[0] = "%IH";
                                        // Excel's SendKeys sends the given key string to the
                                        // active application. It is the last step while the
                                        // instance is visible.
                                        excelApp.GetType().InvokeMember(
                                            "SendKeys",
                                            BindingFlags.InvokeMethod,
                                            null,
                                            excelApp,
                                            parametersA
                                        );
                                    }
                                    finally
                                    {

                                        if (wkObj_Copy != null)
                                        {
                                            // ワークシートの解放
                                            Marshal.ReleaseComObject(wkObj_Copy);
                                            wkObj_Copy = null;
                                        }
                                        if (wkWorksheets2 != null)
                                        {
                                            // ワークシートの解放
                                            Marshal.ReleaseComObject(wkWorksheets2);
                                            wkWorksheets2 = null;
                                        }
                                        if (wkObj != null)
                                        {
                                            // ワークブックの解放
                                            Marshal.ReleaseComObject(wkObj);
                                            wkObj = null;
                                        }
                                        if (objWS1 != null)
                                        {
                                            // ワークシートの解放
                                            Marshal.ReleaseComObject(objWS1);
                                            objWS1 = null;
                                        }
                                    }
                                }
                                catch
                                {
                                    // A failure here quits this Excel instance and is not
                                    // rethrown. The loop moves on to the next file, and the caller
                                    // receives no exception.
                                    if (excelApp != null)
                                    {
                                        //Excelアプリケーション終了
                                        excelApp.GetType().InvokeMember(
                                                 "Quit",
                                                 BindingFlags.InvokeMethod,
                                                 null,
                                                 excelApp,
                                                 null
                                             );
                                    }
                                }
                                finally
                                {
                                    // Releasing the COM references after success does not close
                                    // the visible Excel instance; only the catch path calls Quit.
                                    if (wkWorksheets != null)
                                    {
                                        // ワークシートの解放
                                        Marshal.ReleaseComObject(wkWorksheets);
                                        wkWorksheets = null;
                                    }
                                    if (wkWorkbook_over != null)
                                    {
                                        // ワークブックの解放
                                        Marshal.ReleaseComObject(wkWorkbook_over);
                                        wkWorkbook_over = null;
                                    }
                                    if (wkWorkbooks != null)
                                    {
                                        // ワークブックの解放
                                        Marshal.ReleaseComObject(wkWorkbooks);
                                        wkWorkbooks = null;
                                    }
                                    if (excelApp != null)
                                    {
                                        // Excelアプリケーションの解放
                                        Marshal.ReleaseComObject(excelApp);
                                        excelApp = null;
                                    }
                                }
                            }
                        }
                    }

                }
            }

            TempStockDataList = null;
            csWaitIDList = null;
            FileNames = null;
        }

        /// <summary>
        /// Merges the selected time-series lines of the given stock data into one table keyed by
        /// time. It writes that table, sorted by time, to the time-series temp CSV. External-kind
        /// entries are not converted; their saved file name, if non-empty, is appended to
        /// csFileName instead. csIDList is indexed in step with the stock list cursor, so it needs
        /// one entry per item.
        /// </summary>
        public virtual void CreateDataTable(
            ArrayList csIDList,                 //Viewのチェックボタンデータ
            HySStockDataList csStockDataList,   //外部読込情報
            HySContainer csContainer,           //表示情報
            ArrayList csFileName                //作成ファイル名
        )
        {
            HySString IsUse = new HySString("true");
            int LoopA = 0;              //ループ数
            int LoopB = 0;              //存在する後方数
            int TableRowNo = 0;
            int RowNum = 0;
            DataRow newRow = null;

            //Temp設定
            string wkTimeKey = "";
            DataRow[] wkSortRow = null;
            DataTable wkTable = null;                                   //汎用Table
            // Column 0 is Time, and each merged line adds one Data column, so one row holds the
            // values of every line at the same time.
            DataTable wkTimeSreisTable = new DataTable();               //時系列を時刻をキーにして新設
            // Maps a time key string to a 1-based row number in wkTimeSreisTable. The numbering is
            // 1-based so a missing key, read as 0, is distinguishable from the first row.
            Hashtable wkTimeSreisHashTable = new Hashtable();           //融合の為に記載するHashtable
            DataTable wkNumberTable = new DataTable();                  //数値ペアを融合
            Hashtable wkNumberHashTable = new Hashtable();

            // Both temp files are deleted first so the caller's existence checks see only this
            // call's output. A locked file is logged and the method returns with nothing written
            // and csFileName unchanged.
            string pass = HySEnvInf.GetHomeDirectory().ToString() + TIMESREISTMP_PASS;
            if (File.Exists(pass))
            {
                try
                {
                    File.Delete(pass);
                }
                catch
                {
                    // ファイル削除失敗
                    HySLog.LogOut(HySLog.ONLINE, "HySMSExcelScreen", "ファイルが使用中です（" + pass + "）");
                    return;
                }
            }
            pass = HySEnvInf.GetHomeDirectory().ToString() + NUMBERTMP_PASS;
            if (File.Exists(pass))
            {
                try
                {
                    File.Delete(pass);
                }
                catch
                {
                    // ファイル削除失敗
                    HySLog.LogOut(HySLog.ONLINE, "HySMSExcelScreen", "ファイルが使用中です（" + pass + "）");
                    return;
                }
            }

            //ここでTempデータ（中身はCSV）が作る
            if (csStockDataList != null)
            {
                long lCount = csStockDataList.GetCount();
                // lCount is read once, and the cursor is reset here and advanced once per
                // iteration whether or not the item is selected. This keeps the cursor position
                // and LoopA aligned with csIDList.
                csStockDataList.SetCursorFirst();

                for (LoopA = 0; LoopA < lCount; LoopA++)
                {
                    // The item is stored in the field, so m_csStockData keeps the last item
                    // visited. An entry that is not a HySStockData becomes null and is skipped.
                    m_csStockData = csStockDataList.GetCursorData() as HySStockData;

                    //指定作成Dataのみ
                    if ((m_csStockData != null) && (csIDList != null) && ((HySString)csIDList[LoopA]).Equal(IsUse))
                    {
                        // External data is not merged. Its saved name is handed to the caller only
                        // when non-empty, and the caller then opens that file directly in Excel.
                        if (m_csStockData.GetDataKind().Equals(HySDispDefine.STOCKDATA_KIND_EXTERNAL))
                        {
                            //外部ファイル
                            //→適用外

                            if (m_csStockData.GetSaveName().GetLength() > 0)
                            {
                                csFileName.Add(m_csStockData.GetSaveName().ToString());
                            }

                        }
                        else
                        {
                            //画面に表示しない部分のデータを利用できるようにするため、
                            //指定情報保存ファイルを利用
                            HySDispCell1DataDevelopment wkDataChange = new HySDispCell1DataDevelopment();
                            // The stock data is converted for the Excel view kind into a list of
                            // data items. Only HySGraphLineTimeSeries items with a data meaning
                            // set are merged; other items are ignored.
                            HySDataLinkedList wkDataList = wkDataChange.CellDataConversion(GetViewKind(), m_csStockData, null);

                            // A null conversion result contributes no column and no rows for this
                            // data set.
                            if (wkDataList != null)
                            {
                                //数列作成
                                for (long Num = 0; Num < wkDataList.GetCount(); Num++)
                                {
                                    HySDataRoot csData = wkDataList.GetData(Num);
                                    if (csData is HySGraphLineTimeSeries)
                                    {
                                        HySGraphLineTimeSeries graphline = (HySGraphLineTimeSeries)csData;
                                        HySObjectKind wkHySObjectKind = graphline.GetDataMeaning();
                                        if (wkHySObjectKind != null)
                                        {
                                            //以下csDateに時刻が入っており、時刻をキーにして、存在するならば数値だけ入れる
                                            //無ければ、データごと追加

                                            //新設
                                            if (wkTimeSreisTable.Columns.Count <= 0)
                                            {
                                                //カラムに実行時刻を1つだけ入れておく
                                                wkTimeSreisTable.Columns.Add(TIME_ITEM_HEAD, typeof(DateTime));
                                            }

                                            // LoopB is the column count before the new column is
                                            // added, which is the next free Data number. Example:
                                            // the Time column is created for the first line,
                                            // giving LoopB 1 and Data1. With Time and Data1
                                            // present, the next line gets LoopB 2 and Data2.
                                            LoopB = wkTimeSreisTable.Columns.Count;
                                            //Dataのラベルを、DATA+Num
                                            wkTimeSreisTable.Columns.Add(DATA_ITEM_HEAD + LoopB.ToString(), typeof(double));



                                            long lWkCount = graphline.GetCount();
                                            // Each line is read through its own cursor, reset to
                                            // the start and advanced once per value.
                                            graphline.SetCursorFirst();

                                            double dCsv = 0;

                                            for (RowNum = 0; RowNum < lWkCount; RowNum++)
                                            {
                                                //数値
                                                HySTime csCsvTime = graphline.GetCursorTime();
                                                dCsv = graphline.GetCursorData();

                                                // The key is the time's double rendered as a string,
                                                // so two lines share a row only when their times
                                                // give the same text.
                                                wkTimeKey = csCsvTime.GetTime().ToString();

                                                TableRowNo = 0;
                                                // The is int test treats an absent key, which reads
                                                // as null, as row 0, meaning the time has no row
                                                // yet.
                                                if (wkTimeSreisHashTable[wkTimeKey] is int)
                                                {
                                                    TableRowNo = (int)wkTimeSreisHashTable[wkTimeKey];
                                                }
                                                if (TableRowNo > 0)
                                                {
                                                    //存在するならば、追加列を挿入
                                                    wkTimeSreisTable.Rows[TableRowNo - 1][DATA_ITEM_HEAD + LoopB.ToString()] = dCsv;
                                                }
                                                else
                                                {
                                                    //無ければ、データを追加
                                                    newRow = wkTimeSreisTable.NewRow();

                                                    //数列データを取り出して格納
                                                    newRow[TIME_ITEM_HEAD] = System.DateTime.Parse(HySCalendar.GetString(csCsvTime, HySCalendar.FORMAT.lSW_YEAR).ToString());
                                                    // The Time cell has just been filled by formatting
                                                    // the HySTime with HySCalendar and parsing the text
                                                    // with DateTime.Parse. Only this line's own Data
                                                    // column gets a value; the other Data columns of the
                                                    // new row stay DBNull.
                                                    newRow[DATA_ITEM_HEAD + LoopB.ToString()] = dCsv;
                                                    wkTimeSreisTable.Rows.Add(newRow);

                                                    //存在テーブルに新しく加える
                                                    TableRowNo = wkTimeSreisTable.Rows.Count;
                                                    // The new row's 1-based number, equal to the row
                                                    // count after the add, is recorded so later lines
                                                    // with the same time write into this row.
                                                    wkTimeSreisHashTable[wkTimeKey] = TableRowNo;
                                                }


                                                graphline.MoveCursorNext();
                                            }

                                        }
                                    }
                                }
                            }

                        }
                    }


                    //数を数えてループを抜ける
                    csStockDataList.MoveCursorNext();

                }

                //*** Headerの作成 ***
                if (wkTimeSreisTable.Rows.Count > 0)
                {
                    //Sort、時分秒順に並び綺麗に数値がペアになるようにする
                    wkSortRow = wkTimeSreisTable.Select("", TIME_ITEM_HEAD);
                    // Select with an empty filter returned every row sorted by Time. Those rows
                    // are imported into an empty clone with the same columns, because Select
                    // orders only the returned array, not the table.
                    wkTable = wkTimeSreisTable.Clone();
                    for (LoopA = 0; LoopA < wkTimeSreisTable.Rows.Count; LoopA++)
                    {
                        wkTable.ImportRow(wkSortRow[LoopA]);
                    }

                    // The time-series CSV is written only when at least one row was merged;
                    // otherwise no time-series temp file exists after this call.
                    CSVOutPut(wkTable, TIMESREISTMP_PASS);
                    wkTable = null;
                }
                if (wkNumberTable.Rows.Count > 0)
                {
                    //Sort、時分秒順に並び綺麗に数値がペアになるようにする
                    wkSortRow = wkNumberTable.Select("", XAXIS_ITEM_HEAD);
                    wkTable = wkNumberTable.Clone();

                    for (LoopA = 0; LoopA < wkNumberTable.Rows.Count; LoopA++)
                    {
                        wkTable.ImportRow(wkSortRow[LoopA]);
                    }
                    CSVOutPut(wkTable, NUMBERTMP_PASS);
                    wkTable = null;
                }
            }
            wkTimeSreisHashTable = null;
            wkTimeSreisTable = null;
            wkNumberHashTable = null;
            wkNumberTable = null;
        }

        /// <summary>
        /// Writes a DataTable as CSV: one header line of column captions, then one line per row
        /// with fields joined by commas. sFileName is appended to the home directory path as is, so
        /// it needs a leading separator like the temp path constants. If Open does not return 0,
        /// nothing is written and no error is reported.
        /// </summary>
        public virtual void CSVOutPut(DataTable csDataTable, string sFileName)
        {
            //sFileNameはファイル名のみ
            int i = 0;
            int Count = csDataTable.Columns.Count;
            int LastColumn = Count - 1;
            string wkDataText = "";

            //pass作成
            string Pass = HySEnvInf.GetHomeDirectory().ToString() + sFileName;

            //Tempにデータを出力
            HySFile csFile = new HySFile(Pass);
            if (csFile != null)
            {
                if (csFile.Open(HySFile.OPEN_MODE.CREATE_NEW, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MK_DIR) == 0)
                {
                    //Titleを入れる
                    for (i = 0; i < Count; i++)
                    {
                        string value = csDataTable.Columns[i].Caption;
                        // A field is quoted when it contains a quote, comma, CR or LF, or starts
                        // or ends with a space or tab. Inner quotes are doubled. Example: a"b
                        // becomes "a""b" and x,y becomes "x,y", while 12.5 is written unchanged.
                        if (value.IndexOf('"') > -1
                            || value.IndexOf(',') > -1
                            || value.IndexOf('\r') > -1
                            || value.IndexOf('\n') > -1
                            || value.StartsWith(" ") || value.StartsWith("\t")
                            || value.EndsWith(" ") || value.EndsWith("\t"))
                        {
                            if (value.IndexOf('"') > -1)
                            {
                                value = value.Replace("\"", "\"\"");
                            }
                            value = "\"" + value + "\"";
                        }
                        wkDataText += value;
                        // No comma follows the last column, so a table with N columns yields N-1
                        // separators per line.
                        if (LastColumn > i)
                        {
                            wkDataText += ",";
                        }
                    }
                    // WriteText is called once per line, with the header written before any data
                    // row.
                    csFile.WriteText(wkDataText);
                    wkDataText = "";

                    foreach (DataRow value in csDataTable.Rows)
                    {
                        for (i = 0; i < Count; i++)
                        {
                            // Cells are turned into text with ToString, so DBNull gives an empty
                            // field, and doubles and DateTimes are written in the current
                            // culture's format.
                            string val = value[i].ToString();
                            if (val.IndexOf('"') > -1
                                || val.IndexOf(',') > -1
                                || val.IndexOf('\r') > -1
                                || val.IndexOf('\n') > -1
                                || val.StartsWith(" ") || val.StartsWith("\t")
                                || val.EndsWith(" ") || val.EndsWith("\t"))
                            {
                                if (val.IndexOf('"') > -1)
                                {
                                    val = val.Replace("\"", "\"\"");
                                }
                                val = "\"" + val + "\"";
                            }
                            wkDataText += val;
                            if (LastColumn > i)
                            {
                                wkDataText += ",";
                            }
                        }
                        csFile.WriteText(wkDataText);
                        wkDataText = "";
                    }
                    csFile.Close();
                }
            }
        }

        /// <summary>
        /// Places the image file on sheet 1 of a new workbook and saves it to csExcelFile. Nothing
        /// happens when the image does not exist. Failures quit Excel and are passed on.
        /// </summary>
        public virtual void ExcelImegePut(HySString csImageFile, HySString csExcelFile)
        {
            
            string ImgPath = csImageFile.ToString();
            string SavePath = csExcelFile.ToString();
            // A missing image file skips Excel entirely, with no exception and no file written.
            if (File.Exists(ImgPath))
            {

                object excelApp = null;
                object wkWorkbook_over = null;
                object wkWorkbooks = null;
                object wkWorksheets = null;
                object wkWorksheet = null;
                object wkShapes = null;
                object WordArtShape = null;
                object[] Parameters = null;

                // objXLにExcelオブジェクトを作る
                try
                {
                    //ExcelOpen
                    Type objectType = Type.GetTypeFromProgID("Excel.Application");
                    excelApp = Activator.CreateInstance(objectType);

                    //シート作成
                    // Sheet数を補正
                    Parameters = new Object[1];
                    // New workbooks get one sheet, so item 1 fetched below is the only sheet and
                    // receives the picture.
                    Parameters[0] = 1;
                    excelApp.GetType().InvokeMember(
                        "SheetsInNewWorkBook",
                        BindingFlags.SetProperty,
                        null,
                        excelApp,
                        Parameters);

                    //ブック展開
                    wkWorkbooks = excelApp.GetType().InvokeMember(
                        "Workbooks",
                        BindingFlags.GetProperty,
                        null,
                        excelApp,
                        null);

                    //ブック取得
                    wkWorkbook_over = wkWorkbooks.GetType().InvokeMember(
                        "Add",
                        BindingFlags.InvokeMethod,
                        null,
                        wkWorkbooks,
                        null);

                    //シート展開
                    wkWorksheets = wkWorkbook_over.GetType().InvokeMember(
                        "Worksheets",
                        BindingFlags.GetProperty,
                        null,
                        wkWorkbook_over,
                        null);

                    //シート取得
                    Parameters = new Object[1];
                    Parameters[0] = 1;

                    wkWorksheet = wkWorksheets.GetType().InvokeMember(
                            "Item",
                            BindingFlags.GetProperty,
                            null,
                            wkWorksheets,
                            Parameters);

                    //シェイプ展開
                    wkShapes = wkWorksheet.GetType().InvokeMember(
                        "Shapes",
                        BindingFlags.GetProperty,
                        null,
                        wkWorksheet,
                        null);


                    //ペスト
                    //AddPictureを実施
                    Parameters = new Object[7];
                    // AddPicture arguments in order: the file name; LinkToFile false and
                    // SaveWithDocument true, so the image is embedded in the saved workbook; then
                    // left 0, top 0, width 665 and height 454, in points.
                    Parameters[0] = ImgPath.ToString();
                    Parameters[1] = false;
                    Parameters[2] = true;
                    Parameters[3] = 0;                  //画像表示開始位置x
                    Parameters[4] = 0;                  //画像表示開始位置y
                    Parameters[5] = 665;                //画像表示サイズx
                    Parameters[6] = 454;                //画像表示サイズy


                    WordArtShape = wkShapes.GetType().InvokeMember(
                        "AddPicture",
                        BindingFlags.InvokeMethod,
                        null,
                        wkShapes,
                        Parameters);

                    //シート名をシート1に戻す
                    Parameters = new Object[1];
                    Parameters[0] = "シート1";

                    wkWorksheet.GetType().InvokeMember(
                        "Name",
                        BindingFlags.SetProperty,
                        null,
                        wkWorksheet,
                        Parameters);


                    // ワークブックにSaveAs
                    // ここで最後のシートを指定名で保存

                    // 同じファイルが存在したら、上書きする前に削除を行う.
                    if (File.Exists(SavePath.ToString()))
                    {
                        // Removing the old file first lets SaveAs write a new one. A locked file
                        // makes File.Delete throw, and the catch quits Excel and rethrows.
                        File.Delete(SavePath.ToString());
                    }

                    Parameters = new Object[1];
                    Parameters[0] = SavePath.ToString();
                    wkWorkbook_over.GetType().InvokeMember(
                                                "SaveAs",
                                                BindingFlags.InvokeMethod,
                                                null,
                                                wkWorkbook_over,
                                                Parameters
                    );

                    // The workbook is closed with SaveChanges false right after SaveAs, and Excel
                    // is then quit, so no window remains on success.
                    Parameters = new Object[1];
                    Parameters[0] = false;
                    wkWorkbook_over.GetType().InvokeMember(
                                "Close",
                                BindingFlags.InvokeMethod,
                                null,
                                wkWorkbook_over,
                                Parameters
                                );

                    excelApp.GetType().InvokeMember(
                                        "Quit",
                                        BindingFlags.InvokeMethod,
                                        null,
                                        excelApp,
                                        null
                                    );
                }
                catch
                {
                    if (excelApp != null)
                    {
                        //Excelアプリケーション終了
                        excelApp.GetType().InvokeMember(
                                 "Quit",
                                 BindingFlags.InvokeMethod,
                                 null,
                                 excelApp,
                                 null
                             );
                    }
                    throw;
                }
                finally
                {
                    // References are released from the picture shape up to the application object,
                    // whether or not the save succeeded.
                    if (WordArtShape != null)
                    {
                        // 図形の解放
                        Marshal.ReleaseComObject(WordArtShape);
                        WordArtShape = null;
                    }

                    if (wkShapes != null)
                    {
                        // ワークシートの解放
                        Marshal.ReleaseComObject(wkShapes);
                        wkShapes = null;
                    }

                    if (wkWorksheet != null)
                    {
                        // ワークシートの解放
                        Marshal.ReleaseComObject(wkWorksheet);
                        wkWorksheet = null;
                    }
                    if (wkWorksheets != null)
                    {
                        // ワークシートの解放
                        Marshal.ReleaseComObject(wkWorksheets);
                        wkWorksheets = null;
                    }

                    if (wkWorkbook_over != null)
                    {
                        // ワークブックの解放
                        Marshal.ReleaseComObject(wkWorkbook_over);
                        wkWorkbook_over = null;
                    }

                    if (wkWorkbooks != null)
                    {
                        // ワークブックの解放
                        Marshal.ReleaseComObject(wkWorkbooks);
                        wkWorkbooks = null;
                    }

                    if (excelApp != null)
                    {
                        // Excelアプリケーションの解放
                        Marshal.ReleaseComObject(excelApp);
                        excelApp = null;
                    }
                }
            }
        }

        #endregion
    }
}
