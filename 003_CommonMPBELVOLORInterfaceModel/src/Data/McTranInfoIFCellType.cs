using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// セル配列型の伝送データ
    /// </summary>
    public interface McTranInfoIFCellType
    {
        /// <summary>セルID管理データを設定する</summary>
        void SetCellIDMngData(HySCellIDManageData csCellIDMngData);
        /// <summary>セルID管理データを取得する</summary>
        HySCellIDManageData GetCellIDMngData();
        /// <summary>セル内の値の特性を取得する</summary>
        HySDataCharacteristicInCell GetCellDataCharacteristic();
        /// <summary>次元数と各次元のセル数を取得する</summary>
        long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3);
    }
}
