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
