/*
 * Forms the base class for time-stamped mesh records. It stores the mesh kind and the record time,
 * and leaves the cell array to subclasses through GetLastCellArrayData. Characteristic and cell ID
 * accessors, and CopyData, all work on whatever array that method returns at the moment of the
 * call. A subclass that rebuilds its array therefore loses data set on the old one.
 * PostDeserialize is an empty hook that subclasses may override.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// メッシュ（時刻付き）の基底クラス：メッシュの種類とセル配列を持つ
   /// </summary>
   [Serializable]
   public abstract class HySGeoMesh : HySTimeRecordIF
   {
      /// <summary>
      /// メッシュの種類
      /// </summary>
      public enum MESH_DATA_KIND
      {
         /// <summary>格子（セル値あり）</summary>
         LATTICE,
         /// <summary>線（パターン番号のみ）</summary>
         LINE,
         /// <summary>点（セル値のみ）</summary>
         POINT,
         /// <summary>メッシュのみ</summary>
         MESH_ONLY
      }

      /// <summary>メッシュの種類</summary>
      protected MESH_DATA_KIND m_lMeshKind;
      /// <summary>時刻</summary>
      protected HySTime m_csTime = new HySTime(0);

      /// <summary>セル配列を取得する</summary>
      public abstract HySCellArray GetLastCellArrayData();

      /// <summary>メッシュの種類を取得する</summary>
      public MESH_DATA_KIND GetDataMeshKind()
      {
         // The kind is set by the subclass's Init.
         return m_lMeshKind;
      }
      /// <summary>時刻を取得する</summary>
      public HySTime GetLastTime()
      {
         return m_csTime;
      }
      /// <summary>時刻を設定する</summary>
      public void SetLastTime(HySTime csTime)
      {
         // Stores a clone, so the caller's time object is not shared. A null argument throws
         // NullReferenceException.
         m_csTime = csTime.Clone();
      }
      /// <summary>時刻が指定時刻より前か</summary>
      public bool Before(HySTime csTime)
      {
         // The comparison is left to HySTime.Before.
         return m_csTime.Before(csTime);
      }
      /// <summary>セル値と時刻を複写する（同じ大きさのもの）</summary>
      public virtual void CopyData(HySGeoMesh csOrg)
      {
         // Both arrays come from the subclasses, and the cell array's own CopyData does the
         // copying, so the two meshes are expected to have the same size.
         GetLastCellArrayData().CopyData(csOrg.GetLastCellArrayData());
         // The time is copied after the cells, through SetLastTime, so this record holds a clone.
         SetLastTime(csOrg.m_csTime);
      }
      /// <summary>セル内の値の特性を設定する</summary>
      public virtual void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
      {
         // The characteristic is stored on the current cell array, not on this object.
         GetLastCellArrayData().SetCellDataCharacteristic(csCellChara);
      }
      /// <summary>セル内の値の特性を取得する</summary>
      public HySDataCharacteristicInCell GetCellDataCharacteristic()
      {
         return GetLastCellArrayData().GetCellDataCharacteristic();
      }
      /// <summary>セルID管理データを設定する</summary>
      public void SetCellIDMngData(HySCellIDManageData csCellIDMngData)
      {
         GetLastCellArrayData().SetCellIDMngData(csCellIDMngData);
      }
      /// <summary>セルID管理データを取得する</summary>
      public HySCellIDManageData GetCellIDMngData()
      {
         // Reads from the current cell array, so it returns what was set since that array was last
         // built.
         return GetLastCellArrayData().GetCellIDMngData();
      }
      /// <summary>逆シリアル化後の処理</summary>
      public virtual void PostDeserialize()
      {
      }
   }
}
