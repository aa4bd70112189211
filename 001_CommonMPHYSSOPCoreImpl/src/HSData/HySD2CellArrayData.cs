using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// ２次元セル配列（セルは次元１の順に、次元２が速く並ぶ）
   /// </summary>
   [Serializable]
   public class HySD2CellArrayData : HySCellArray
   {
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDim1">次元１のセル数</param>
      /// <param name="lDim2">次元２のセル数</param>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      public HySD2CellArrayData(long lDim1, long lDim2, long lDataDimInCell)
         : base(lDim1 * lDim2, lDataDimInCell)
      {
         m_lDim1 = lDim1;
         m_lDim2 = lDim2;
      }
   }
}
