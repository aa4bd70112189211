/*
 * Describes a time series whose records are two-dimensional cell arrays. It keeps the two cell
 * counts here and passes the per-cell data dimension to the base class. CreateNewRecord uses these
 * counts to build a record with exactly this shape.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 2次元セル配列の時系列
   /// </summary>
   [Serializable]
   public class HySTimeSeriesD2CellArrayData : HySTimeSeriesCellArray
   {
      /// <summary>次元１のセル数</summary>
      protected long m_lDim1;
      /// <summary>次元２のセル数</summary>
      protected long m_lDim2;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySTimeSeriesD2CellArrayData(long lDim1, long lDim2, long lDataDimInCell)
         : base(lDataDimInCell)
      {
         m_lDim1 = lDim1;
         m_lDim2 = lDim2;
      }
      /// <summary>
      /// コンストラクタ（レコードと同じ形）
      /// </summary>
      public HySTimeSeriesD2CellArrayData(HySD2CellArrayData csRecord)
         : this(csRecord.GetDimension1(), csRecord.GetDimension2(), csRecord.GetDataDimentionInCell())
      {
         // The chained constructor sets only the sizes, so the cell data kind is copied from the
         // record here. A series built from raw counts leaves it unset.
         m_csCellDataKind = csRecord.GetCellDataCharacteristic();
      }
      /// <summary>
      /// コンストラクタ（同じ形、レコードは持たない）
      /// </summary>
      public HySTimeSeriesD2CellArrayData(HySTimeSeriesD2CellArrayData csOrg)
         : this(csOrg.m_lDim1, csOrg.m_lDim2, csOrg.m_lDataDimInCell)
      {
         // Only the shape and the cell data kind are taken from csOrg, through its protected
         // fields.
         m_csCellDataKind = csOrg.m_csCellDataKind;
      }
      /// <summary>次元１のセル数を取得する</summary>
      public long GetDimension1()
      {
         return m_lDim1;
      }
      /// <summary>次元２のセル数を取得する</summary>
      public long GetDimension2()
      {
         return m_lDim2;
      }
      /// <summary>系列に合う新しいレコードを作る</summary>
      public override HySTimeRecordIF CreateNewRecord()
      {
         // A series of 10 by 20 cells with 3 values per cell yields a record of 10 by 20 cells
         // with 3 values per cell.
         return new HySD2CellArrayData(m_lDim1, m_lDim2, m_lDataDimInCell);
      }
   }
}
