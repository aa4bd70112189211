using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// １次元セル配列
   /// </summary>
   [Serializable]
   public class HySD1CellArrayData : HySCellArray
   {
      /// <summary>セル数</summary>
      protected long m_lDim1;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDim1">セル数</param>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      public HySD1CellArrayData(long lDim1, long lDataDimInCell)
         : base(lDim1, lDataDimInCell)
      {
         m_lDim1 = lDim1;
      }
      /// <summary>セル数を取得する</summary>
      public long GetDimension1()
      {
         return m_lDim1;
      }
   }
}
