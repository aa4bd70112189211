using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 地理型の伝送データ
    /// </summary>
    public interface McTranInfoIFGeoType : McTranInfo
    {
        /// <summary>次元数と各次元のセル数を取得する</summary>
        long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3);
        /// <summary>最新のセル配列を取得する</summary>
        HySCellArray GetLastCellArrayData();
        /// <summary>伝送データ種別を取得する</summary>
        HySObjectKind GetTranInfoKind();
    }
}
