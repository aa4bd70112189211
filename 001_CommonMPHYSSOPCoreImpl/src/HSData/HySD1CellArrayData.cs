using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// １次元セル配列
   /// </summary>
   [Serializable]
   public class HySD1CellArrayData : HySCellArray
   {
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDim1">セル数</param>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      public HySD1CellArrayData(long lDim1, long lDataDimInCell)
         : base(lDim1, lDataDimInCell)
      {
      }
   }
}
