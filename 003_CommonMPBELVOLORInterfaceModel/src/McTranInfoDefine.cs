using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface
{
    /// <summary>
    /// 伝送データの種別
    /// </summary>
    public class McTranInfoDefine
    {
        /// <summary>単一セルの時系列</summary>
        public static readonly HySObjectKind SINGLE_CELL_SERIAL = new HySObjectKind("SINGLE_CELL_SERIAL");
        /// <summary>１次元セル配列の時系列</summary>
        public static readonly HySObjectKind D1_CELL_SERIAL = new HySObjectKind("D1_CELL_SERIAL");
        /// <summary>２次元セル配列の時系列</summary>
        public static readonly HySObjectKind D2_CELL_SERIAL = new HySObjectKind("D2_CELL_SERIAL");
        /// <summary>３次元セル配列の時系列</summary>
        public static readonly HySObjectKind D3_CELL_SERIAL = new HySObjectKind("D3_CELL_SERIAL");
        /// <summary>１次元地理データ</summary>
        public static readonly HySObjectKind D1_GIS = new HySObjectKind("D1_GIS");
        /// <summary>２次元メッシュ</summary>
        public static readonly HySObjectKind D2_GIS_MESH = new HySObjectKind("D2_GIS_MESH");
        /// <summary>３次元メッシュ</summary>
        public static readonly HySObjectKind D3_GIS_MESH = new HySObjectKind("D3_GIS_MESH");
        /// <summary>２次元メッシュの時系列</summary>
        public static readonly HySObjectKind D2_GIS_MESH_SERIAL = new HySObjectKind("D2_GIS_MESH_SERIAL");
        /// <summary>３次元メッシュの時系列</summary>
        public static readonly HySObjectKind D3_GIS_MESH_SERIAL = new HySObjectKind("D3_GIS_MESH_SERIAL");
    }
}
