using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 時刻クラス（1970/01/01 00:00:00 からの秒数）
   /// </summary>
   [Serializable]
   public class HySTime : HySDataRoot
   {
      /// <summary>既定の時刻（どの時刻よりも前：まだ何も処理していない印）</summary>
      public static readonly HySTime DEFAULT_TIME = new HySTime(double.MinValue);

      /// <summary>
      /// 秒数
      /// </summary>
      protected double m_dTime;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="dTime">秒数</param>
      public HySTime(double dTime)
      {
         m_dTime = dTime;
      }
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="iHour">時間</param>
      /// <param name="iMinute">分</param>
      /// <param name="iSecond">秒</param>
      public HySTime(int iHour, int iMinute, int iSecond)
      {
         m_dTime = iHour * 3600.0 + iMinute * 60.0 + iSecond;
      }
      /// <summary>
      /// 秒数を取得する
      /// </summary>
      public double GetTime()
      {
         return m_dTime;
      }
      /// <summary>
      /// 秒数を取得する
      /// </summary>
      public double TotalSec()
      {
         return m_dTime;
      }
      /// <summary>
      /// 時刻を複写して設定する
      /// </summary>
      public void SetTime(HySTime csTime)
      {
         m_dTime = csTime.m_dTime;
      }
      /// <summary>
      /// 秒数を設定する
      /// </summary>
      public void SetTime(double dTime)
      {
         m_dTime = dTime;
      }
      /// <summary>
      /// 複製を作る
      /// </summary>
      public HySTime Clone()
      {
         return new HySTime(m_dTime);
      }
      /// <summary>
      /// 指定時刻より後か
      /// </summary>
      public bool After(HySTime csTime)
      {
         return m_dTime > csTime.m_dTime;
      }
      /// <summary>
      /// 指定時刻より前か
      /// </summary>
      public bool Before(HySTime csTime)
      {
         return m_dTime < csTime.m_dTime;
      }
      /// <summary>
      /// 同じ時刻か
      /// </summary>
      public override bool Equals(object csObj)
      {
         HySTime csTime = csObj as HySTime;
         return csTime != null && m_dTime == csTime.m_dTime;
      }
      /// <summary>
      /// ハッシュコード
      /// </summary>
      public override int GetHashCode()
      {
         return m_dTime.GetHashCode();
      }
      /// <summary>
      /// 時刻の和
      /// </summary>
      public static HySTime operator +(HySTime csLeft, HySTime csRight)
      {
         return new HySTime(csLeft.m_dTime + csRight.m_dTime);
      }
   }
}
