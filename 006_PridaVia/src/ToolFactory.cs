/*
 * Builds the seven tool models of this library for the framework. Each public creation method
 * takes a kind constant from ToolDefine and runs through the same seven kinds in the same order:
 * CreateCalModel returns the model object, CreateCalInfo its matching info object,
 * CreateModelProperty the settings with defaults and the send and receive ports, and
 * CreateModelInitialInfo an empty initial-info object. A kind outside the seven falls through
 * every chain and gives null. CreateModelProperty and CreateModelInitialInfo also return null when
 * the library ID is not accepted. GetCalModelInfoList registers the same seven kinds with display
 * data, so adding a kind means adding a branch in all five places.
 */
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;

using CommonMP.BELVOLOR.Interface.Model;

namespace PridaVia
{
    /// <summary>
    /// Overrides the creation hooks of the framework's basic model factory. The constructor keeps
    /// no state of its own; the only state touched is the inherited list m_csCalModelInforList,
    /// which GetCalModelInfoList fills.
    /// </summary>
    public class ToolFactory : CommonMP.BELVOLOR.Interface.Model.McBasicModelFactoryBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToolFactory() { }

        ///****************************************************************
        /// これ以下はユーザが必要に応じて変更する
        ///****************************************************************

        /// <summary>
        /// この計算モデルライブラリのクラス名を入れたHySIDを返す
        /// </summary>
        public override HySID CreateFactoryID()
        {
            // The library ID comes from ToolDefine, the same class that defines the seven kind
            // constants tested in every branch below.
            return ToolDefine.TOOL_LIB;
        }

        /// <summary>
        /// 計算モデルを生成する関数
        /// </summary>
        public override McCalModel CreateCalModel(HySObjectKind csModelKind)
        {
            // Starts as null, so a kind outside the seven is returned as null instead of throwing;
            // callers have to check for it.
            McCalModel csCalModel = null;

            // Each branch creates a new model instance on every call. The kinds here must stay
            // paired with CreateCalInfo, which builds the info class belonging to each of these
            // models.
            if (csModelKind == ToolDefine.FILE_IN_KIND)
            {
                csCalModel = new PridaVia.FileInputBasic();
            }
            else if (csModelKind == ToolDefine.FILE_IN_MATRIX_KIND)
            {
                csCalModel = new PridaVia.FileInputMatrix();
            }
            else if (csModelKind == ToolDefine.FILE_OUT_KIND)
            {
                csCalModel = new PridaVia.FileOutputBasic();
            }
            else if (csModelKind == ToolDefine.JOINT_POINT_KIND)
            {
                csCalModel = new PridaVia.JointPoint();
            }
            else if (csModelKind == ToolDefine.DIVISION_POINT_KIND)
            {
                csCalModel = new PridaVia.DivisionPoint();
            }
            else if (csModelKind == ToolDefine.COMPARE_DATA_KIND)
            {
                csCalModel = new PridaVia.CompareData();
            }
            else if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                // The GENERATE_DATA kind maps to GenerateHydrologyData; its parameters and its
                // flow output port are described in the last branch of CreateModelProperty.
                csCalModel = new PridaVia.GenerateHydrologyData();
            }
            else
            {
                //無視
            }

            return csCalModel;
        }


        /// <summary>
        /// 計算モデルに設定する設定情報を生成
        /// </summary>
        public override McCalInfo CreateCalInfo(HySObjectKind csModelKind)
        {
            // Mirrors CreateCalModel kind by kind, for example FileInputBasicInfo for
            // FileInputBasic, so a model and its info always come from the same kind; an unknown
            // kind returns null.
            McCalInfo csInfo = null;
            if (csModelKind == ToolDefine.FILE_IN_KIND)
            {
                csInfo = new PridaVia.FileInputBasicInfo();
            }
            else if (csModelKind == ToolDefine.FILE_IN_MATRIX_KIND)
            {
                csInfo = new PridaVia.FileInputMatrixInfo();
            }
            else if (csModelKind == ToolDefine.FILE_OUT_KIND)
            {
                csInfo = new PridaVia.FileOutputBasicInfo();
            }
            else if (csModelKind == ToolDefine.JOINT_POINT_KIND)
            {
                csInfo = new PridaVia.JointPointInfo();
            }
            else if (csModelKind == ToolDefine.DIVISION_POINT_KIND)
            {
                csInfo = new PridaVia.DivisionPointInfo();
            }
            else if (csModelKind == ToolDefine.COMPARE_DATA_KIND)
            {
                csInfo = new PridaVia.CompareDataInfo();
            }
            else if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                csInfo = new PridaVia.GenerateHydrologyDataInfo();
            }
            else
            {
                //無視
            }

            return csInfo;
        }


        /// <summary>
        /// Describes, per kind, the settings a model shows with their defaults, and the ports it
        /// can send or receive on. Returns null when the library ID is rejected or the kind is
        /// unknown.
        /// </summary>
        public override McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind)
        {
            // When EqualFactory rejects the library ID, null comes back before the kind is even
            // examined.
            if (!EqualFactory(csLibraryID))
            {
                return null;
            }
            McCellModelPropertyInfo csPropertyInfo = null;
            if (csModelKind == ToolDefine.FILE_IN_KIND)
            {
                // Each branch starts from a new property object for the library ID and kind.
                // AddInfoType registers a setting by key, label and value kind, and SetInfo gives
                // it a default under the same key, so the key strings in the paired calls must
                // match exactly.
                csPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);

                //　計算刻み時間（時間情報）の削除
                csPropertyInfo.RemoveInfoType(McPropertyInfo.TIME_STEP);

                // 入力ファイル名
                csPropertyInfo.AddInfoType("m_csReadFileNameWithPath", "入力ファイル名（パス付き）", McDefine.ValKind.FILE_PATH);
                csPropertyInfo.SetInfo("m_csReadFileNameWithPath", "./ModelSample/FlowSample1.dat");

                // 入力済みデータの送信残時間
                csPropertyInfo.AddInfoType("m_dMarginTime", "計算時刻より先まで送信する時間(sec)", McDefine.ValKind.DOUBLE);
                // The margin defaults to 600 seconds for point input, against 3600 for the matrix
                // input below; its label describes it as how far past the calculation time
                // already-read data is sent.
                csPropertyInfo.SetInfo("m_dMarginTime", 600);

                // 入力基準年
                csPropertyInfo.AddInfoType("m_lOriginYear", "入力基準年(1970～)", McDefine.ValKind.LONG);
                // The origin labels give the allowed ranges (year from 1970, month 1 to 12, day 1
                // to 31), and each default sits at the lowest value of its range; nothing here
                // checks the ranges.
                csPropertyInfo.SetInfo("m_lOriginYear", 1970);

                // 入力基準月
                csPropertyInfo.AddInfoType("m_lOriginMonth", "入力基準月(1～12)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginMonth", 1);

                // 入力基準日
                csPropertyInfo.AddInfoType("m_lOriginDay", "入力基準日(1～31)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginDay", 1);


                // A pattern is made from a port ID, a transfer type and a display label. The
                // as-cast yields null if another type comes back, and the next call would then
                // throw.
                McTranInfoPattern csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.IN_OUT_PATTERN_ANY, McTranInfoDefine.SINGLE_CELL_SERIAL, "ポイントセル出力")
                    as McTranInfoPattern;

                // The count passed to CreateCellDataCharacteristic matches the SetDataKind indices
                // that follow: one value (index 0) here, three for the JointPoint output and two
                // for CompareData.
                HySDataCharacteristicInCell csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                // Only a send pattern is added for this kind, so the point file input offers an
                // output port and no input port.
                csPropertyInfo.AddSendPattern(csSendPattern);

            }
            else if (csModelKind == ToolDefine.FILE_IN_MATRIX_KIND)
            {
                // Uses the same settings as the point file input but a different default file and
                // a 3600-second margin. Two send patterns follow: a two-dimensional cell output
                // and a point-cell output.
                csPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);

                //　計算刻み時間（時間情報）の削除
                csPropertyInfo.RemoveInfoType(McPropertyInfo.TIME_STEP);

                // 入力ファイル名
                csPropertyInfo.AddInfoType("m_csReadFileNameWithPath", "入力ファイル名（パス付き）", McDefine.ValKind.FILE_PATH);
                csPropertyInfo.SetInfo("m_csReadFileNameWithPath", "./ModelSample/RainSample.dat");

                // 入力済みデータの送信残時間
                csPropertyInfo.AddInfoType("m_dMarginTime", "計算時刻より先まで送信する時間(sec)", McDefine.ValKind.DOUBLE);
                csPropertyInfo.SetInfo("m_dMarginTime", 3600);

                // 入力基準年
                csPropertyInfo.AddInfoType("m_lOriginYear", "入力基準年(1970～)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginYear", 1970);

                // 入力基準月
                csPropertyInfo.AddInfoType("m_lOriginMonth", "入力基準月(1～12)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginMonth", 1);

                // 入力基準日
                csPropertyInfo.AddInfoType("m_lOriginDay", "入力基準日(1～31)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginDay", 1);


                // IN_OUT_PATTERN_2D with D2_CELL_SERIAL is the two-dimensional port. The second
                // pattern below reuses the same local variables; reassigning them does not affect
                // the pattern already added.
                McTranInfoPattern csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.IN_OUT_PATTERN_2D, McTranInfoDefine.D2_CELL_SERIAL, "二次元セル形式出力")
                    as McTranInfoPattern;

                HySDataCharacteristicInCell csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddSendPattern(csSendPattern);


                // Offers the same file a second way: through IN_OUT_PATTERN_ANY as single-cell
                // serial data, converted to point cells according to its label.
                csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.IN_OUT_PATTERN_ANY, McTranInfoDefine.SINGLE_CELL_SERIAL, "ポイントセルに変換して出力")
                    as McTranInfoPattern;

                csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddSendPattern(csSendPattern);
            }
            else if (csModelKind == ToolDefine.FILE_OUT_KIND)
            {
                // The mirror of the file input branches: one receive pattern and no send pattern,
                // with the step time removed the same way.
                csPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);

                //　計算刻み時間（時間情報）の削除
                csPropertyInfo.RemoveInfoType(McPropertyInfo.TIME_STEP);

                // 出力ファイル名
                csPropertyInfo.AddInfoType("m_csOutFileNameWithPath", "出力ファイル名（*:セル一括出力  &t:時間を挿入）", McDefine.ValKind.FILE_PATH);
                // In the file name, "*" writes every value of the cell, each to its own file
                // numbered in place of the "*", and "&t" inserts the time. The default uses both.
                csPropertyInfo.SetInfo("m_csOutFileNameWithPath", "./ModelSample/Output/FileOut(*)-&t.dat");

                // 出力するセル番号
                csPropertyInfo.AddInfoType("m_lOutDataIdx", "ファイルを出力するセル番号（一括出力なら使用しない）", McDefine.ValKind.LONG);
                // The cell index is ignored when "*" writes every value to its own file.
                csPropertyInfo.SetInfo("m_lOutDataIdx", 0);

                // 計算結果の出力時刻間隔
                csPropertyInfo.AddInfoType("m_csOutTimeRange", "データ出力の時間間隔（単位：秒）（0にするとデータをすべて出力）", McDefine.ValKind.LONG);
                // According to its label the interval is in seconds, and the default 0 writes
                // every received value instead of thinning the output by time.
                csPropertyInfo.SetInfo("m_csOutTimeRange", 0);

                // 出力基準年
                csPropertyInfo.AddInfoType("m_lOriginYear", "出力基準年(1970～)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginYear", 1970);

                // 出力基準月
                csPropertyInfo.AddInfoType("m_lOriginMonth", "出力基準月(1～12)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginMonth", 1);

                // 出力基準日
                csPropertyInfo.AddInfoType("m_lOriginDay", "出力基準日(1～31)", McDefine.ValKind.LONG);
                csPropertyInfo.SetInfo("m_lOriginDay", 1);


                // Receives through the same port ID and transfer type that the point file input
                // uses for its output, one value of any kind per cell.
                McTranInfoPattern csReceivePattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.IN_OUT_PATTERN_ANY, McTranInfoDefine.SINGLE_CELL_SERIAL, "データ入力")
                    as McTranInfoPattern;

                HySDataCharacteristicInCell csCharacteristicCell = csReceivePattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csReceivePattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddReceivePattern(csReceivePattern);

            }
            else if (csModelKind == ToolDefine.JOINT_POINT_KIND)
            {
                // The joint point neither removes nor sets the step time, so it keeps whatever the
                // new property object starts with.
                csPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);
                // Its own aggregation interval, 60 seconds by default according to the label, is
                // held separately as m_dStepTime.
                csPropertyInfo.AddInfoType("m_dStepTime", "データを集合する間隔(sec)", McDefine.ValKind.DOUBLE);
                csPropertyInfo.SetInfo("m_dStepTime", 60.0);

                // Four receive ports follow, one per rate (per second, minute, hour and day). Each
                // gets its own HySID built from its label text. The variable is named
                // csSendPattern, but each of these goes to AddReceivePattern.
                McTranInfoPattern csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (new HySID("毎秒データ"), McTranInfoDefine.SINGLE_CELL_SERIAL, "毎秒データ")
                    as McTranInfoPattern;

                HySDataCharacteristicInCell csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                // The unit string attached to each rate port runs from N/sec to N/day, while the
                // value kind stays ANY_VALUE.
                csCharacteristicCell.SetDataKind(0, "毎秒データ", HySDataKindDefine.ANY_VALUE, "(N/sec)");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddReceivePattern(csSendPattern);

                csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (new HySID("毎分データ"), McTranInfoDefine.SINGLE_CELL_SERIAL, "毎分データ")
                    as McTranInfoPattern;

                csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "毎分データ", HySDataKindDefine.ANY_VALUE, "(N/min)");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddReceivePattern(csSendPattern);

                csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (new HySID("毎時データ"), McTranInfoDefine.SINGLE_CELL_SERIAL, "毎時データ")
                    as McTranInfoPattern;

                csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "毎時データ", HySDataKindDefine.ANY_VALUE, "(N/hour)");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddReceivePattern(csSendPattern);

                csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (new HySID("毎日データ"), McTranInfoDefine.SINGLE_CELL_SERIAL, "毎日データ")
                    as McTranInfoPattern;

                csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "毎日データ", HySDataKindDefine.ANY_VALUE, "(N/day)");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddReceivePattern(csSendPattern);



                csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.IN_OUT_PATTERN_ANY, McTranInfoDefine.SINGLE_CELL_SERIAL, "通常出力")
                    as McTranInfoPattern;

                // The single output carries three values per cell: index 0 is the period average,
                // 1 the period total and 2 the period length in seconds.
                csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(3);
                csCharacteristicCell.SetDataKind(0, "期間平均出力", HySDataKindDefine.ANY_VALUE, "Any");
                csCharacteristicCell.SetDataKind(1, "期間合計出力", HySDataKindDefine.ANY_VALUE, "Any");
                csCharacteristicCell.SetDataKind(2, "期間の長さ", HySDataKindDefine.ANY_VALUE, "(sec)");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddSendPattern(csSendPattern);
            }
            else if (csModelKind == ToolDefine.DIVISION_POINT_KIND)
            {
                csPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);
                // Sets a step time of 60 instead of removing it as the file models do.
                csPropertyInfo.SetStepTime(60);

                //分割係数
                csPropertyInfo.AddInfoType("m_dA", "分割係数：傾きA（Y = A*X + B）", McDefine.ValKind.DOUBLE);
                // The labels describe the split as Y = A*X + B. With the defaults A = 0.5 and B =
                // 0, an input X of 80 gives Y = 40 and X - Y = 40 under those formulas.
                csPropertyInfo.SetInfo("m_dA", 0.5);

                csPropertyInfo.AddInfoType("m_dB", "分割係数：切片B（Y = A*X + B）", McDefine.ValKind.DOUBLE);
                csPropertyInfo.SetInfo("m_dB", 0.0);

                csPropertyInfo.AddInfoType("m_dYMax", "分割値：Yの上限値（0にすると上限なし）", McDefine.ValKind.DOUBLE);
                // According to its label, a YMax of 0 means no upper limit, so the default leaves
                // Y uncapped. Under the labels, YMax 30 with X 80 would give Y = 30 and X - Y =
                // 50.
                csPropertyInfo.SetInfo("m_dYMax", 0.0);


                //入力値
                McTranInfoPattern csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.IN_OUT_PATTERN_ANY, McTranInfoDefine.SINGLE_CELL_SERIAL, "入力値 (X)")
                    as McTranInfoPattern;

                HySDataCharacteristicInCell csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                // The input X is registered as the only receive pattern, despite the variable
                // name.
                csPropertyInfo.AddReceivePattern(csSendPattern);

                //分割された値
                csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.OUT_PATTERN_BOTTOM, McTranInfoDefine.SINGLE_CELL_SERIAL, "分割した側 （Y）")
                    as McTranInfoPattern;

                // Y leaves through OUT_PATTERN_BOTTOM and the remainder X - Y through
                // OUT_PATTERN_SECOND, so the two outputs are told apart by port ID.
                csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddSendPattern(csSendPattern);

                //分割後の値
                csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.OUT_PATTERN_SECOND, McTranInfoDefine.SINGLE_CELL_SERIAL, "分割を受けた側 （X - Y）")
                    as McTranInfoPattern;

                csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddSendPattern(csSendPattern);

            }
            else if (csModelKind == ToolDefine.COMPARE_DATA_KIND)
            {
                // Two receive ports with distinct IDs, INPUT_1 and INPUT_2, keep the operands
                // apart. This matters because both output labels depend on which input comes
                // first.
                csPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);

                McTranInfoPattern csReceivePattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.INPUT_1, McTranInfoDefine.SINGLE_CELL_SERIAL, "Input1")
                    as McTranInfoPattern;

                HySDataCharacteristicInCell csCharacteristicCell = csReceivePattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csReceivePattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddReceivePattern(csReceivePattern);


                csReceivePattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.INPUT_2, McTranInfoDefine.SINGLE_CELL_SERIAL, "Input2")
                    as McTranInfoPattern;

                csCharacteristicCell = csReceivePattern.CreateCellDataCharacteristic(1);
                csCharacteristicCell.SetDataKind(0, "AnyValue", HySDataKindDefine.ANY_VALUE, "Any");
                csReceivePattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddReceivePattern(csReceivePattern);


                McTranInfoPattern csSendPattern = csPropertyInfo.CreateTranInforPattern
                    (ToolDefine.IN_OUT_PATTERN_ANY, McTranInfoDefine.SINGLE_CELL_SERIAL, "比較結果出力")
                    as McTranInfoPattern;

                // Two values per cell: index 0 is labelled Input1 - Input2 and index 1 Input1 /
                // Input2. For inputs 6 and 3, those labels give 3 and 2.
                HySDataCharacteristicInCell csCharacteristicCell2 = csSendPattern.CreateCellDataCharacteristic(2);
                csCharacteristicCell2.SetDataKind(0, "差計算(Input1 - Input2)", HySDataKindDefine.ANY_VALUE, "Any");
                csCharacteristicCell2.SetDataKind(1, "比率計算(Input1 / Input2)", HySDataKindDefine.ANY_VALUE, "Any");


                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell2);

                csPropertyInfo.AddSendPattern(csSendPattern);
            }
            else if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                csPropertyInfo = new McCellModelPropertyInfo(csLibraryID, csModelKind);
                // Sets its own step time of 72, unlike the file models, which remove theirs.
                csPropertyInfo.SetStepTime(72);

                //ハイドログラフ作成のためのパラメータ
                //基礎流量
                csPropertyInfo.AddInfoType("m_dQbasic", "基礎流量", McDefine.ValKind.DOUBLE);
                // According to their labels, the hydrograph parameters default to a base flow of
                // 200, a peak flow of 2000, a peak time of 10 hours and a coefficient c of 10. How
                // they combine is not decided in this factory.
                csPropertyInfo.SetInfo("m_dQbasic", 200.0);

                //ピーク流量
                csPropertyInfo.AddInfoType("m_dQpeak", "ピーク流量", McDefine.ValKind.DOUBLE);
                csPropertyInfo.SetInfo("m_dQpeak", 2000.0);

                //ピーク正規時間
                csPropertyInfo.AddInfoType("m_dTpeak", "ピーク正規時間(単位: hr)", McDefine.ValKind.DOUBLE);
                csPropertyInfo.SetInfo("m_dTpeak", 10.0);

                //係数c
                csPropertyInfo.AddInfoType("m_dCpeak", "係数c", McDefine.ValKind.DOUBLE);
                csPropertyInfo.SetInfo("m_dCpeak", 10.0);

                McTranInfoPattern csSendPattern = csPropertyInfo.CreateTranInforPattern
                            (ToolDefine.OUT_PATTERN_BOTTOM, McTranInfoDefine.SINGLE_CELL_SERIAL, "データ出力")
                            as McTranInfoPattern;

                HySDataCharacteristicInCell csCharacteristicCell = csSendPattern.CreateCellDataCharacteristic(1);
                // Unlike every other port here, the output is typed as QUANTITY_OF_WATER_FLOW in
                // m3/sec. It leaves through OUT_PATTERN_BOTTOM, and this model has no receive
                // port.
                csCharacteristicCell.SetDataKind(0, "流量", HySDataKindDefine.QUANTITY_OF_WATER_FLOW, "m3/sec");
                csSendPattern.SetCellDataCharacteristic(csCharacteristicCell);

                csPropertyInfo.AddSendPattern(csSendPattern);
            }
            else
            {
                //無視
            }


            // Null here means an unknown kind; a rejected library ID already returned null at the
            // top.
            return csPropertyInfo;
        }

        /// <summary>
        /// 計算モデルの初期設定情報を定義
        /// </summary>
        public override McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind)
        {
            // Same library-ID check as in CreateModelProperty.
            if (!EqualFactory(csLibraryID))
            {
                return null;
            }

            McInitialInfo csInitialInfo = null;

            // Every known kind gets a new McInitialInfo holding only the library ID and kind, with
            // no entries added, so none of these models defines initial values. Unknown kinds
            // still return null.
            if (csModelKind == ToolDefine.FILE_IN_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else if (csModelKind == ToolDefine.FILE_IN_MATRIX_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else if (csModelKind == ToolDefine.FILE_OUT_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else if (csModelKind == ToolDefine.JOINT_POINT_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else if (csModelKind == ToolDefine.DIVISION_POINT_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else if (csModelKind == ToolDefine.COMPARE_DATA_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else if (csModelKind == ToolDefine.GENERATE_DATA_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
            }
            else
            {
                //無視
            }

            return csInitialInfo;
        }



        /// <summary>
        /// ライブラリに登録されているモデルに関する情報を返す
        /// </summary>
        public override HySDataLinkedList GetCalModelInfoList()
        {

            //BasicInputModel            
            McModelInfo csModelInfo = new McModelInfo(GetFactoryID(),
                McModelLibraryDefine.DIVISION_INPUT_MODEL, McModelLibraryDefine.MODEL_CLASSIFICATION_INPUT_SPF_FILE, ToolDefine.FILE_IN_KIND, ToolDefine.FILE_IN_NAME);

            // Each entry pairs the factory ID with a division, a classification, the kind and its
            // display name, then sets version, summary, creator and icon text. The two file inputs
            // use the input division with the file-input classification and the DefaultInput icon.
            csModelInfo.SetVersionInf("Ver1.1 Nov. 20, 2010");
            csModelInfo.SetSummaryInf("サンプル開発チーム形式のファイル入力モデル");
            csModelInfo.SetCreatorInf("サンプル開発チーム");
            csModelInfo.SetIconName("DefaultInput");

            // Entries are appended to the inherited list m_csCalModelInforList, and that same list
            // is returned, so anything it held before the call stays ahead of these seven entries.
            m_csCalModelInforList.AddLast(csModelInfo);


            //FileInputMatrix
            csModelInfo = new McModelInfo(GetFactoryID(),
                McModelLibraryDefine.DIVISION_INPUT_MODEL, McModelLibraryDefine.MODEL_CLASSIFICATION_INPUT_SPF_FILE, ToolDefine.FILE_IN_MATRIX_KIND, ToolDefine.FILE_IN_MATRIX_NAME);

            csModelInfo.SetVersionInf("Ver1.0 Nov. 20, 2010");
            csModelInfo.SetSummaryInf("サンプル開発チーム形式の2次元ファイル入力モデル");
            csModelInfo.SetCreatorInf("サンプル開発チーム");
            csModelInfo.SetIconName("DefaultInput");

            m_csCalModelInforList.AddLast(csModelInfo);


            //BasicOutputModel
            csModelInfo = new McModelInfo(GetFactoryID(),
                McModelLibraryDefine.DIVISION_OUTPUT_MODEL, McModelLibraryDefine.MODEL_CLASSIFICATION_OUTPUT_SPF_FILE, ToolDefine.FILE_OUT_KIND, ToolDefine.FILE_OUT_NAME);

            // The file output alone uses the output division, the file-output classification and
            // the DefaultOutput icon.
            csModelInfo.SetVersionInf("Ver1.0 Nov. 20, 2010");
            csModelInfo.SetSummaryInf("サンプル開発チーム形式のファイル出力モデル");
            csModelInfo.SetCreatorInf("サンプル開発チーム");
            csModelInfo.SetIconName("DefaultOutput");

            m_csCalModelInforList.AddLast(csModelInfo);

            //JointPoint
            csModelInfo = new McModelInfo(GetFactoryID(),
                McModelLibraryDefine.DIVISION_CALCULATION_MODEL, new HySObjectKind("CAL_MODELS"), ToolDefine.JOINT_POINT_KIND, ToolDefine.JOINT_POINT_NAME);

            // The four calculation models share DIVISION_CALCULATION_MODEL, a classification built
            // from the string CAL_MODELS on each use, and the DefaultModel icon.
            csModelInfo.SetVersionInf("Ver1.1 Nov. 20, 2010");
            csModelInfo.SetSummaryInf("複数の流れを一つにまとめる際に用いる合流点モデル");
            csModelInfo.SetCreatorInf("サンプル開発チーム");
            csModelInfo.SetIconName("DefaultModel");

            m_csCalModelInforList.AddLast(csModelInfo);

            //DivisionPoint
            csModelInfo = new McModelInfo(GetFactoryID(),
                McModelLibraryDefine.DIVISION_CALCULATION_MODEL, new HySObjectKind("CAL_MODELS"), ToolDefine.DIVISION_POINT_KIND, ToolDefine.DIVISION_POINT_NAME);

            csModelInfo.SetVersionInf("Ver1.2 Dec. 20, 2010");
            csModelInfo.SetSummaryInf("分流モデル");
            csModelInfo.SetCreatorInf("サンプル開発チーム");
            csModelInfo.SetIconName("DefaultModel");

            m_csCalModelInforList.AddLast(csModelInfo);


            //CompareDataModel
            csModelInfo = new McModelInfo(GetFactoryID(),
                McModelLibraryDefine.DIVISION_CALCULATION_MODEL, new HySObjectKind("CAL_MODELS"), ToolDefine.COMPARE_DATA_KIND, ToolDefine.COMPARE_DATA_NAME);

            csModelInfo.SetVersionInf("Ver1.1 Nov. 20, 2010");
            csModelInfo.SetSummaryInf("二つのデータを比較するモデル");
            csModelInfo.SetCreatorInf("サンプル開発チーム");
            csModelInfo.SetIconName("DefaultModel");

            m_csCalModelInforList.AddLast(csModelInfo);


            //GenerateHydrologyDataModel
            csModelInfo = new McModelInfo(GetFactoryID(),
                McModelLibraryDefine.DIVISION_CALCULATION_MODEL, new HySObjectKind("CAL_MODELS"), ToolDefine.GENERATE_DATA_KIND, ToolDefine.GENERATE_DATA_NAME);

            csModelInfo.SetVersionInf("Ver1.3 Nov. 20, 2010");
            csModelInfo.SetSummaryInf("テスト用流量を発生する際に用いるモデル");
            csModelInfo.SetCreatorInf("サンプル開発チーム");
            csModelInfo.SetIconName("DefaultModel");

            m_csCalModelInforList.AddLast(csModelInfo);



            // The list order follows the AddLast calls: point input, matrix input, output, joint,
            // division, compare, generate.
            return m_csCalModelInforList;
        }



    }//ToolFactory(ツール系ツールセット関数クラス)
}
