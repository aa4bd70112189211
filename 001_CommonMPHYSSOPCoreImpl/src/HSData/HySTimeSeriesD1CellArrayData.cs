/*
 * A time series of one-dimensional cell arrays that fixes the cell count and the number of values
 * per cell, so every record it creates has that shape. The copying constructors take the shape and
 * cell characteristics from a record or from another series, but no records.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// １次元セル配列の時系列
   /// </summary>
   [Serializable]
   public class HySTimeSeriesD1CellArrayData : HySTimeSeriesCellArray
   {
      /// <summary>セル数</summary>
      protected long m_lDim1;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDim1">セル数</param>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      public HySTimeSeriesD1CellArrayData(long lDim1, long lDataDimInCell)
         : base(lDataDimInCell)
      {
         m_lDim1 = lDim1;
      }
      /// <summary>
      /// コンストラクタ（レコードと同じ形）
      /// </summary>
      public HySTimeSeriesD1CellArrayData(HySD1CellArrayData csRecord)
         : this(csRecord.GetDimension1(), csRecord.GetDataDimentionInCell())
      {
         m_csCellDataKind = csRecord.GetCellDataCharacteristic();
      }
      /// <summary>
      /// コンストラクタ（同じ形、レコードは持たない）
      /// </summary>
      public HySTimeSeriesD1CellArrayData(HySTimeSeriesD1CellArrayData csOrg)
         : this(csOrg.m_lDim1, csOrg.m_lDataDimInCell)
      {
         // The characteristic object is shared with the source series, not copied.
         m_csCellDataKind = csOrg.m_csCellDataKind;
      }
      /// <summary>セル数を取得する</summary>
      public long GetDimension1()
      {
         return m_lDim1;
      }
      /// <summary>系列に合う新しいレコードを作る</summary>
      public override HySTimeRecordIF CreateNewRecord()
      {
         // A new record is built on every call, so AddData callers and CreateSingleDataCellArray
         // get records with this series' cell count and values per cell.
         return new HySD1CellArrayData(m_lDim1, m_lDataDimInCell);
      }
   }
}
