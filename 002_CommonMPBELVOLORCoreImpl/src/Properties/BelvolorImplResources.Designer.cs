namespace CommonMP.BELVOLOR.CoreImpl.Properties
{
    /// <summary>
    /// BelvolorImplResources.resx の文字列リソース
    /// </summary>
    public class BelvolorImplResources
    {
        private static System.Resources.ResourceManager m_csResourceMan;

        /// <summary>リソースマネージャ</summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (m_csResourceMan == null)
                {
                    m_csResourceMan = new System.Resources.ResourceManager("CommonMP.BELVOLOR.CoreImpl.Properties.BelvolorImplResources", typeof(BelvolorImplResources).Assembly);
                }
                return m_csResourceMan;
            }
        }

        /// <summary>計算時間間隔の表示名</summary>
        public static string MODELCTL_PROPERTY_INFO_TIME_STEP
        {
            get { return ResourceManager.GetString("MODELCTL_PROPERTY_INFO_TIME_STEP"); }
        }
        /// <summary>計算結果データベース出力：一度に登録するデータ数の表示名</summary>
        public static string MODEL_DBACCESS_OUT_STOREDATA_SIZE_NAME
        {
            get { return ResourceManager.GetString("MODEL_DBACCESS_OUT_STOREDATA_SIZE_NAME"); }
        }

        /// <summary>計算結果データベース出力：間引くデータ数の表示名</summary>
        public static string MODEL_DBACCESS_OUT_THIN_OUT_SIZE_NAME
        {
            get { return ResourceManager.GetString("MODEL_DBACCESS_OUT_THIN_OUT_SIZE_NAME"); }
        }
    }
}
