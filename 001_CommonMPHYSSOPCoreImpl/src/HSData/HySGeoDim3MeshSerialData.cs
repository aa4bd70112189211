/*
 * Describes a time series of 3D meshes by the shape its records share: mesh kind, longitude,
 * latitude and altitude cell counts, and values per cell. It can be built from raw sizes, from one
 * mesh, or from another series; the last copies the shape without records. CreateNewRecord builds
 * an empty 3D mesh of that shape for the inherited series code to fill and add.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// ３次元メッシュの時系列
   /// </summary>
   [Serializable]
   public class HySGeoDim3MeshSerialData : HySGeoMeshSerial
   {
      /// <summary>経度方向のセル数</summary>
      protected long m_lLonDim;
      /// <summary>緯度方向のセル数</summary>
      protected long m_lLatDim;
      /// <summary>高さ方向のセル数</summary>
      protected long m_lAltDim;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGeoDim3MeshSerialData(HySGeoMesh.MESH_DATA_KIND lKind, long lLonDim, long lLatDim, long lAltDim, long lCellDataDim)
      {
         m_lMeshKind = lKind;
         m_lLonDim = lLonDim;
         m_lLatDim = lLatDim;
         m_lAltDim = lAltDim;
         // The value count goes in the base field, which CreateSingleDataMeshSerial sets to 1 on
         // its copy.
         m_lCellDataDim = lCellDataDim;
      }
      /// <summary>
      /// コンストラクタ（メッシュと同じ形）
      /// </summary>
      public HySGeoDim3MeshSerialData(HySGeoDim3MeshData csMesh)
         : this(csMesh.GetDataMeshKind(), csMesh.GetLonDimension(), csMesh.GetLatDimension(), csMesh.GetAltDimension(), csMesh.GetLastCellArrayData().GetDataDimentionInCell())
      {
         // The mesh's characteristic object is shared by reference.
         m_csCellDataKind = csMesh.GetCellDataCharacteristic();
      }
      /// <summary>
      /// コンストラクタ（同じ形、レコードは持たない）
      /// </summary>
      public HySGeoDim3MeshSerialData(HySGeoDim3MeshSerialData csOrg)
         : this(csOrg.m_lMeshKind, csOrg.m_lLonDim, csOrg.m_lLatDim, csOrg.m_lAltDim, csOrg.m_lCellDataDim)
      {
         // Only the shape and the characteristic reference are taken from the source series. Its
         // records stay behind.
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
      /// <summary>高さ方向のセル数を取得する</summary>
      public long GetAltDimension()
      {
         return m_lAltDim;
      }
      /// <summary>系列に合う新しいレコードを作る</summary>
      public override HySTimeRecordIF CreateNewRecord()
      {
         // The sizes are passed in the order the 3D mesh constructor expects (longitude, latitude,
         // altitude). The new record holds no characteristic or cell ID data.
         return new HySGeoDim3MeshData(m_lMeshKind, m_lLonDim, m_lLatDim, m_lAltDim, m_lCellDataDim);
      }
   }
}
