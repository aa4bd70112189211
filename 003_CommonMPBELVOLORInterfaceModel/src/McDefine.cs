namespace CommonMP.BELVOLOR.Interface
{
    /// <summary>
    /// BELVOLOR の定義値
    /// </summary>
    public class McDefine
    {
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
