using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// ３次元セル配列（セルは次元１、次元２、次元３の順に、次元３が最も速く並ぶ）
   /// </summary>
   [Serializable]
   public class HySD3CellArrayData : HySCellArray
   {
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDim1">次元１のセル数</param>
      /// <param name="lDim2">次元２のセル数</param>
      /// <param name="lDim3">次元３のセル数</param>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      public HySD3CellArrayData(long lDim1, long lDim2, long lDim3, long lDataDimInCell)
         : base(lDim1 * lDim2 * lDim3, lDataDimInCell)
      {
         m_lDim1 = lDim1;
         m_lDim2 = lDim2;
         m_lDim3 = lDim3;
      }
   }
}
