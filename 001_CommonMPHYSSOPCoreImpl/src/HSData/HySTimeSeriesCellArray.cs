using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// セル配列の時系列
   /// </summary>
   [Serializable]
   public abstract class HySTimeSeriesCellArray : HySTimeSeriesBase
   {
      /// <summary>セル内の値の数</summary>
      protected long m_lDataDimInCell;
      /// <summary>セル内の値の特性</summary>
      protected HySDataCharacteristicInCell m_csCellDataKind;
      /// <summary>セルID管理データ</summary>
      protected HySCellIDManageData m_csCellIDMngData;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      protected HySTimeSeriesCellArray(long lDataDimInCell)
      {
         m_lDataDimInCell = lDataDimInCell;
      }
      /// <summary>セル内の値の数を取得する</summary>
      public long GetDataDimentionInCell()
      {
         return m_lDataDimInCell;
      }
      /// <summary>セル内の値の特性を設定する</summary>
      public virtual void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
      {
         m_csCellDataKind = csCellChara;
      }
      /// <summary>セル内の値の特性を取得する</summary>
      public HySDataCharacteristicInCell GetCellDataCharacteristic()
      {
         return m_csCellDataKind;
      }
      /// <summary>セルID管理データを設定する</summary>
      public void SetCellIDMngData(HySCellIDManageData csCellIDMngData)
      {
         m_csCellIDMngData = csCellIDMngData;
      }
      /// <summary>セルID管理データを取得する</summary>
      public HySCellIDManageData GetCellIDMngData()
      {
         return m_csCellIDMngData;
      }
   }
}
