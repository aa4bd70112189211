/*
 * Holds the values at one position in a double array sized at construction, with m_lDim keeping
 * that count; Clone returns a new cell with the same values.
 */
using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// セル（１つの位置の値の組）
   /// </summary>
   [Serializable]
   public class HySCellData
   {
      /// <summary>値の数</summary>
      public long m_lDim;
      /// <summary>値</summary>
      public double[] m_dData;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDim">値の数</param>
      public HySCellData(long lDim)
      {
         m_lDim = lDim;
         m_dData = new double[lDim];
      }
      /// <summary>
      /// 複製を作る
      /// </summary>
      public HySCellData Clone()
      {
         HySCellData csCell = new HySCellData(m_lDim);
         // Copies the values, so the clone's array is separate.
         m_dData.CopyTo(csCell.m_dData, 0);
         return csCell;
      }
   }
}
