/*
 * Holds one time-stamped record of a three-dimensional mesh: a 3D cell array plus a pattern number
 * for each altitude, latitude and longitude position. The HySGeoMesh base class handles time, the
 * characteristic and cell ID data through the cell array this class returns. Init rebuilds both
 * arrays from the sizes. CopyData extends the base copy with the pattern numbers.
 */
using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 3次元メッシュ（緯度・経度・高さのセルとパターン番号）
   /// </summary>
   [Serializable]
   public class HySGeoDim3MeshData : HySGeoMesh
   {
      /// <summary>セル配列</summary>
      protected HySD3CellArrayData m_csCellArray;
      /// <summary>経度方向のセル数</summary>
      protected long m_lLonDim;
      /// <summary>緯度方向のセル数</summary>
      protected long m_lLatDim;
      /// <summary>高さ方向のセル数</summary>
      protected long m_lAltDim;
      /// <summary>パターン番号 [高さ,緯度,経度]</summary>
      protected long[,,] m_lPatternNo;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGeoDim3MeshData(MESH_DATA_KIND lKind, long lLonDim, long lLatDim, long lAltDim, long lCellDataDim)
      {
         // Construction reuses Init so that both paths build the same layout.
         Init(lKind, lLonDim, lLatDim, lAltDim, lCellDataDim, true);
      }
      /// <summary>メッシュを作り直す</summary>
      public void Init(MESH_DATA_KIND lKind, long lLonDim, long lLatDim, long lAltDim, long lCellDataDim, bool bSW)
      {
         m_lMeshKind = lKind;
         m_lLonDim = lLonDim;
         m_lLatDim = lLatDim;
         m_lAltDim = lAltDim;
         // The cell array takes the sizes in latitude, longitude, altitude order, not the
         // parameter order.
         m_csCellArray = new HySD3CellArrayData(lLatDim, lLonDim, lAltDim, lCellDataDim);
         // Indexing is [altitude, latitude, longitude]. For example, lon 4, lat 3 and alt 2 give
         // 2×3×4 = 24 pattern numbers, all starting at 0.
         m_lPatternNo = new long[lAltDim, lLatDim, lLonDim];
      }
      /// <summary>セル配列を取得する</summary>
      public override HySCellArray GetLastCellArrayData()
      {
         return m_csCellArray;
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
      /// <summary>セル値・パターン番号と時刻を複写する（同じ大きさのもの）</summary>
      public override void CopyData(HySGeoMesh csOrg)
      {
         // The base copies the cell values and the time first.
         base.CopyData(csOrg);
         // Casting throws InvalidCastException unless csOrg is also a 3D mesh. Array.Copy copies
         // every pattern number in row-major order and throws if the source is smaller.
         Array.Copy(((HySGeoDim3MeshData)csOrg).m_lPatternNo, m_lPatternNo, m_lPatternNo.Length);
      }
   }
}
