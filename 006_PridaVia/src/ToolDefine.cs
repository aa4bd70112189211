/*
 * Shared identifiers for this tool library: the factory and property-screen IDs, and a kind and a
 * name for each model, both built from the same string. It also defines the pattern IDs that ports
 * are matched against. FileInputMatrix tags its check messages with FILE_IN_MATRIX_KIND. It uses
 * the ANY and ANY2D patterns to decide what each send port receives.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace PridaVia
{
    /// <summary>
    /// Toolライブラリで用いる定数等を定義する定義クラス
    /// </summary>
    public class ToolDefine
    {
        #region define

        /// <summary>
        /// ToolライブラリのファクトリーID
        /// </summary>
        public static readonly HySID TOOL_LIB = new HySID("PridaVia.Tool.Factory");

        /// <summary>
        /// プロパティ画面作成ファクトリーのID
        /// </summary>
        public static HySID PROPERTY_SCREEN_FACTORY_LIB_ID = new HySID("PridaVia.Tool.PropertyScreenFactory");

        /// <summary>
        /// ファイル入力モデル
        /// </summary>
        public static readonly HySObjectKind FILE_IN_KIND = new HySObjectKind("PridaVia.FileInputBasic");

        /// <summary>
        /// ファイル入力モデル
        /// </summary>
        public static readonly HySString FILE_IN_NAME = new HySString("PridaVia.FileInputBasic");

        /// <summary>
        /// ファイル入力行列モデル
        /// </summary>
        public static readonly HySObjectKind FILE_IN_MATRIX_KIND = new HySObjectKind("PridaVia.FileInputMatrix");

        /// <summary>
        /// ファイル入力行列モデル
        /// </summary>
        public static readonly HySString FILE_IN_MATRIX_NAME = new HySString("PridaVia.FileInputMatrix");

        /// <summary>
        /// ファイル出力モデル
        /// </summary>
        public static readonly HySObjectKind FILE_OUT_KIND = new HySObjectKind("PridaVia.FileOutputBasic");

        /// <summary>
        /// ファイル出力モデル
        /// </summary>
        public static readonly HySString FILE_OUT_NAME = new HySString("PridaVia.FileOutputBasic");

        /// <summary>
        /// 地点合流モデル
        /// </summary>
        public static readonly HySObjectKind JOINT_POINT_KIND = new HySObjectKind("PridaVia.JointPoint");

        /// <summary>
        /// 地点合流モデル
        /// </summary>
        public static readonly HySString JOINT_POINT_NAME = new HySString("PridaVia.JointPoint");

        /// <summary>
        /// 地点分派モデル
        /// </summary>
        public static readonly HySObjectKind DIVISION_POINT_KIND = new HySObjectKind("PridaVia.DivisionPoint");

        /// <summary>
        /// 地点分派モデル
        /// </summary>
        public static readonly HySString DIVISION_POINT_NAME = new HySString("PridaVia.DivisionPoint");

        /// <summary>
        /// データ比較モデル
        /// </summary>
        public static readonly HySObjectKind COMPARE_DATA_KIND = new HySObjectKind("PridaVia.CompareData");

        /// <summary>
        /// データ比較モデル
        /// </summary>
        public static readonly HySString COMPARE_DATA_NAME = new HySString("PridaVia.CompareData");

        /// <summary>
        /// データ生成モデル
        /// </summary>
        public static readonly HySObjectKind GENERATE_DATA_KIND = new HySObjectKind("PridaVia.GenerateData");

        /// <summary>
        /// データ生成モデル
        /// </summary>
        public static readonly HySString GENERATE_DATA_NAME = new HySString("PridaVia.GenerateData");

        //出力パターン
        public static readonly HySID OUT_PATTERN_BOTTOM = new HySID("BottomOut");
        /// <summary>
        /// BottomOut and SecondOut are output-pattern IDs apart from ANY and ANY2D, so a send port
        /// tagged with either fails FileInputMatrix's send check.
        /// </summary>
        public static readonly HySID OUT_PATTERN_SECOND = new HySID("SecondOut");

        //入出力パターン
        public static readonly HySID IN_OUT_PATTERN_ANY = new HySID("ANY");
        /// <summary>
        /// FileInputMatrix compares each send port's pattern against ANY and ANY2D with Equals. ANY
        /// ports receive one averaged value, and ANY2D ports receive the whole matrix.
        /// </summary>
        public static readonly HySID IN_OUT_PATTERN_2D = new HySID("ANY2D");
        /// <summary>
        /// INPUT_1 and INPUT_2 are likewise neither ANY nor ANY2D, so used as a send pattern on
        /// FileInputMatrix they would be reported as an error.
        /// </summary>
        public static readonly HySID INPUT_1 = new HySID("Input1");
        public static readonly HySID INPUT_2 = new HySID("Input2");

        #endregion define
    }
}
