using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 時刻クラス（1970/01/01 00:00:00 からの秒数）
   /// </summary>
   [Serializable]
   public class HySTime
   {
      /// <summary>
      /// 秒数
      /// </summary>
      protected double m_dTime;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySTime(double dTime)
      {
         m_dTime = dTime;
      }
      /// <summary>
      /// 秒数を取得する
      /// </summary>
      public double GetTime()
      {
         return m_dTime;
      }
   }
}
