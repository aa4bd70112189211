/*
 * Forms the base class for time series of meshes. It stores the shape facts that records need
 * (mesh kind and values per cell) plus a characteristic and cell ID data for the whole series.
 * Subclasses supply CreateNewRecord. The records themselves live in the inherited data list.
 * CreateSingleDataMeshSerial uses these pieces together to derive a series that keeps one chosen
 * value per cell.
 */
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

      /// <summary>
      /// セル内の値番号の値だけを持つ同じ形のメッシュ時系列を作る
      /// </summary>
      public HySGeoMeshSerial CreateSingleDataMeshSerial(long lDataIdx)
      {
         // A shallow copy keeps the subclass type and its sizes. The characteristic and cell ID
         // references are carried over unchanged.
         HySGeoMeshSerial csNew = (HySGeoMeshSerial)MemberwiseClone();
         // A fresh list stops the copy from sharing the original's records.
         csNew.m_csDataList = new HySDataLinkedList();
         // CreateNewRecord reads this count, so records built from the copy hold one value per
         // cell.
         csNew.m_lCellDataDim = 1;
         csNew.m_lMaxDataNum = 0;
         for (long lRec = 0; lRec < GetCount(); lRec++)
         {
            HySGeoMesh csOrg = (HySGeoMesh)GetData(lRec);
            HySGeoMesh csRecord = (HySGeoMesh)csNew.CreateNewRecord();
            HySCellArray csOrgCells = csOrg.GetLastCellArrayData();
            // The total cell count is the product of the three dimensions; for example 3×4×1 gives
            // 12 cells.
            for (long lCell = 0; lCell < csOrgCells.GetDimension1() * csOrgCells.GetDimension2() * csOrgCells.GetDimension3(); lCell++)
            {
               // Value lDataIdx of each source cell becomes value 0 of the new cell. An index past
               // the source cell's values throws.
               csRecord.GetLastCellArrayData().GetCell(lCell).m_dData[0] = csOrgCells.GetCell(lCell).m_dData[lDataIdx];
            }
            // Each new record keeps its source record's time, so the copy has the same time steps.
            csRecord.SetLastTime(csOrg.GetLastTime());
            csNew.AddData(csRecord);
         }
         return csNew;
      }
      /// <summary>セル内の値の特性を設定する</summary>
      public virtual void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
      {
         // The object is stored by reference, not copied.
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
