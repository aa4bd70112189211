/*
 * Holds one time-stamped record of a two-dimensional mesh: a 2D cell array plus a pattern number
 * for each latitude and longitude position. The HySGeoMesh base class handles time, the
 * characteristic and cell ID data through the cell array this class returns. CopyData extends the
 * base copy with the pattern numbers.
 */
using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 2次元メッシュ（緯度・経度のセルとパターン番号）
   /// </summary>
   [Serializable]
   public class HySGeoDim2MeshData : HySGeoMesh
   {
      /// <summary>セル配列</summary>
      protected HySD2CellArrayData m_csCellArray;
      /// <summary>経度方向のセル数</summary>
      protected long m_lLonDim;
      /// <summary>緯度方向のセル数</summary>
      protected long m_lLatDim;
      /// <summary>パターン番号 [緯度,経度]</summary>
      protected long[,] m_lPatternNo;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGeoDim2MeshData(MESH_DATA_KIND lKind, long lLonDim, long lLatDim, long lCellDataDim)
      {
         // Construction reuses Init so that both paths build the same layout.
         Init(lKind, lLonDim, lLatDim, lCellDataDim, true);
      }
      /// <summary>メッシュを作り直す</summary>
      public void Init(MESH_DATA_KIND lKind, long lLonDim, long lLatDim, long lCellDataDim, bool bSW)
      {
         m_lMeshKind = lKind;
         m_lLonDim = lLonDim;
         m_lLatDim = lLatDim;
         // The cell array takes latitude first, then longitude, the reverse of the parameter
         // order.
         m_csCellArray = new HySD2CellArrayData(lLatDim, lLonDim, lCellDataDim);
         // Indexing is [latitude, longitude]. For example, lLonDim 4 and lLatDim 3 give a 3×4
         // array of 12 pattern numbers, all starting at 0.
         m_lPatternNo = new long[lLatDim, lLonDim];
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

      /// <summary>セル値・パターン番号と時刻を複写する（同じ大きさのもの）</summary>
      public override void CopyData(HySGeoMesh csOrg)
      {
         // The base copies the cell values and the time first.
         base.CopyData(csOrg);
         // Casting throws InvalidCastException unless csOrg is also a 2D mesh. Array.Copy then
         // copies all pattern numbers in row-major order and throws if the source holds fewer.
         Array.Copy(((HySGeoDim2MeshData)csOrg).m_lPatternNo, m_lPatternNo, m_lPatternNo.Length);
      }
   }
}
