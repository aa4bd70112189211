using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// メッシュの時系列
   /// </summary>
   [Serializable]
   public abstract class HySGeoMeshSerial : HySTimeSeriesBase
   {
      /// <summary>メッシュの種類</summary>
      protected HySGeoMesh.MESH_DATA_KIND m_lMeshKind;
      /// <summary>セル内の値の数</summary>
      protected long m_lCellDataDim;
      /// <summary>セル内の値の特性</summary>
      protected HySDataCharacteristicInCell m_csCellDataKind;
      /// <summary>セルID管理データ</summary>
      protected HySCellIDManageData m_csCellIDMngData;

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
