/*
 * Describes a time series of 2D meshes by the shape its records must share: mesh kind, longitude
 * and latitude cell counts and values per cell. It can be built from raw sizes, from an existing
 * mesh, or from another series; the last copies the shape but no records. CreateNewRecord builds
 * an empty mesh of that shape for the inherited series machinery to fill.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// ２次元メッシュの時系列
   /// </summary>
   [Serializable]
   public class HySGeoDim2MeshSerialData : HySGeoMeshSerial
   {
      /// <summary>経度方向のセル数</summary>
      protected long m_lLonDim;
      /// <summary>緯度方向のセル数</summary>
      protected long m_lLatDim;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGeoDim2MeshSerialData(HySGeoMesh.MESH_DATA_KIND lKind, long lLonDim, long lLatDim, long lCellDataDim)
      {
         m_lMeshKind = lKind;
         m_lLonDim = lLonDim;
         m_lLatDim = lLatDim;
         // The value count is kept in the base field so that code shared by all mesh series, such
         // as CreateSingleDataMeshSerial, can change it.
         m_lCellDataDim = lCellDataDim;
      }
      /// <summary>
      /// コンストラクタ（メッシュと同じ形）
      /// </summary>
      public HySGeoDim2MeshSerialData(HySGeoDim2MeshData csMesh)
         : this(csMesh.GetDataMeshKind(), csMesh.GetLonDimension(), csMesh.GetLatDimension(), csMesh.GetLastCellArrayData().GetDataDimentionInCell())
      {
         // The mesh's characteristic object is shared by reference, not cloned.
         m_csCellDataKind = csMesh.GetCellDataCharacteristic();
      }
      /// <summary>
      /// コンストラクタ（同じ形、レコードは持たない）
      /// </summary>
      public HySGeoDim2MeshSerialData(HySGeoDim2MeshSerialData csOrg)
         : this(csOrg.m_lMeshKind, csOrg.m_lLonDim, csOrg.m_lLatDim, csOrg.m_lCellDataDim)
      {
         // The characteristic reference is shared with the source series. Its records are not
         // copied.
         m_csCellDataKind = csOrg.m_csCellDataKind;
      }
      /// <summary>経度方向のセル数を取得する</summary>
      public long GetLonDimension()
      {
         return m_lLonDim;
      }
      /// <summary>緯度方向のセル数を取得する</summary>
      public long GetLatDimension()
      {
         return m_lLatDim;
      }
      /// <summary>系列に合う新しいレコードを作る</summary>
      public override HySTimeRecordIF CreateNewRecord()
      {
         // The new record gets the series shape, but not its characteristic or cell ID data.
         return new HySGeoDim2MeshData(m_lMeshKind, m_lLonDim, m_lLatDim, m_lCellDataDim);
      }
   }
}
