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
        /// <summary>２次元セル配列の時系列</summary>
        public static readonly HySObjectKind D2_CELL_SERIAL = new HySObjectKind("D2_CELL_SERIAL");
    }
}
