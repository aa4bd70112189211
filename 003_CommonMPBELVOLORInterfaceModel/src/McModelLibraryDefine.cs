using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface
{
    /// <summary>
    /// モデルライブラリの定義値（モデルの区分と分類）
    /// </summary>
    public class McModelLibraryDefine
    {
        /// <summary>システムモデル（要素・伝送データ）のライブラリID</summary>
        public static readonly HySID SYSTEM_MODEL_FACTORY = new HySID("CommonMP.BELVOLOR.SystemModelFactory");

        /// <summary>要素</summary>
        public static readonly HySObjectKind ELEMENT = new HySObjectKind("ELEMENT");
        /// <summary>要素種別：グループ</summary>
        public static readonly HySObjectKind ELEMENT_GROUP = new HySObjectKind("ELEMENT_GROUP");
        /// <summary>要素種別：計算</summary>
        public static readonly HySObjectKind ELEMENT_CALC = new HySObjectKind("ELEMENT_CALC");
        /// <summary>要素種別：収束計算</summary>
        public static readonly HySObjectKind ELEMENT_CONVERGENCE = new HySObjectKind("ELEMENT_CONVERGENCE");

        /// <summary>システムモデル：計算結果データベース出力</summary>
        public static readonly HySObjectKind HYM_MODEL_CALRESULT_DBA_OUT = new HySObjectKind("HYM_MODEL_CALRESULT_DBA_OUT");

        /// <summary>区分：計算モデル</summary>
        public static readonly HySObjectKind DIVISION_CALCULATION_MODEL = new HySObjectKind("DIVISION_CALCULATION_MODEL");
        /// <summary>区分：入力モデル</summary>
        public static readonly HySObjectKind DIVISION_INPUT_MODEL = new HySObjectKind("DIVISION_INPUT_MODEL");
        /// <summary>区分：出力モデル</summary>
        public static readonly HySObjectKind DIVISION_OUTPUT_MODEL = new HySObjectKind("DIVISION_OUTPUT_MODEL");

        /// <summary>分類：河道</summary>
        public static readonly HySObjectKind MODEL_CLASSIFICATION_CAL_RIVER = new HySObjectKind("CAL_RIVER");
        /// <summary>分類：ダム</summary>
        public static readonly HySObjectKind MODEL_CLASSIFICATION_CAL_DAM = new HySObjectKind("CAL_DAM");
        /// <summary>分類：ファイル入力</summary>
        public static readonly HySObjectKind MODEL_CLASSIFICATION_INPUT_SPF_FILE = new HySObjectKind("INPUT_SPF_FILE");
        /// <summary>分類：ファイル出力</summary>
        public static readonly HySObjectKind MODEL_CLASSIFICATION_OUTPUT_SPF_FILE = new HySObjectKind("OUTPUT_SPF_FILE");
    }
}
