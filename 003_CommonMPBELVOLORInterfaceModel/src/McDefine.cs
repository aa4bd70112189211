using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface
{
    /// <summary>
    /// BELVOLOR の定義値
    /// </summary>
    public class McDefine
    {
        /// <summary>BELVOLOR シミュレータの業務種別</summary>
        public static readonly HySObjectKind SIMULATOR_KIND = new HySObjectKind("BELVOLOR_SIMULATOR");
        /// <summary>BELVOLOR 業務プロシージャファクトリのID</summary>
        public static readonly HySID FACTORY_ID_BUSIPROCEDURE = new HySID("FACTORY_ID_BELVOLOR_BUSIPROCEDURE");
        /// <summary>要素の保存データ：送信伝送データのキー</summary>
        public static readonly HySString SEND_INFO = new HySString("SEND_INFO");
        /// <summary>要素の保存データ：受信伝送データのキー</summary>
        public static readonly HySString RECEIVE_INFO = new HySString("RECEIVE_INFO");
        /// <summary>シミュレーションデータコンテナのプロジェクト情報のキー</summary>
        public static readonly HySString HYM_DATA_PROJECT_INFO = new HySString("HYM_DATA_PROJECT_INFO");
        /// <summary>データベース共通指示のサブ番号：プロジェクトの変換保存</summary>
        public static readonly long HYM_PRJDATA_CONVERT_SET_ID = 1;
        /// <summary>データベース処理通知のサブ番号：プロジェクトの取り込み</summary>
        public static readonly long HYM_PRJDATA_IMPORT = 2;
        /// <summary>計算の強制停止の戻り値</summary>
        public static readonly long CALCULATION_FORCE_STOP_RETURN = -1;
        /// <summary>計算の正常戻り値</summary>
        public static readonly long CALCULATION_NORMAL_RETURN = 0;

        /// <summary>解法</summary>
        public enum SolutionType
        {
            /// <summary>逐次計算</summary>
            CS
        }
        /// <summary>データ統合の時期</summary>
        public enum DataFusionTiming
        {
            /// <summary>計算の前</summary>
            PRE,
            /// <summary>計算の後</summary>
            AFTER_CALC
        }
        /// <summary>要素の記憶の範囲</summary>
        public enum ElementMemoryLevel
        {
            /// <summary>モデル内部も記憶する</summary>
            INSIDE,
            /// <summary>常に記憶する部分だけ</summary>
            MEMORIZE_ALWAYS
        }
        /// <summary>チェックメッセージのレベル</summary>
        public enum MessageLevel
        {
            /// <summary>エラー</summary>
            ERROR,
            /// <summary>エラー</summary>
            LV_ERROR = ERROR,
            /// <summary>警告</summary>
            LV_WARNING
        }

        /// <summary>
        /// プロパティ値の種別（Double, DOUBLE, DBL は同じ実数）
        /// </summary>
        public enum ValKind
        {
            /// <summary>実数</summary>
            DOUBLE,
            /// <summary>実数</summary>
            Double = DOUBLE,
            /// <summary>実数</summary>
            DBL = DOUBLE,
            /// <summary>整数</summary>
            LONG,
            /// <summary>文字列</summary>
            STRING,
            /// <summary>ファイルパス（文字列）</summary>
            FILE_PATH,
            /// <summary>流量（実数）</summary>
            QuantityW
        }
    }
}
