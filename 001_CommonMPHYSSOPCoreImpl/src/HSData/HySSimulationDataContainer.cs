/*
 * Holds the four times a simulation run needs: start, goal, current and step, each at time 0 until
 * set. Every setter stores the given object itself, so later SetTime calls on that object show
 * here. The getters hand out the stored object the same way.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// シミュレーションデータコンテナ（計算の開始・目標・現在時刻と刻み時間）
   /// </summary>
   [Serializable]
   public class HySSimulationDataContainer : HySDataContainer, HySSimulationContainer
   {
      /// <summary>計算開始時刻</summary>
      protected HySTime m_csStartTime = new HySTime(0);
      /// <summary>計算目標時刻</summary>
      protected HySTime m_csGoalTime = new HySTime(0);
      /// <summary>現在時刻</summary>
      protected HySTime m_csSimuTime = new HySTime(0);
      /// <summary>計算刻み時間</summary>
      protected HySTime m_csDeltaTime = new HySTime(0);

      /// <summary>計算開始時刻を設定する</summary>
      public void SetStartTime(HySTime csTime)
      {
         m_csStartTime = csTime;
      }
      /// <summary>計算開始時刻を取得する</summary>
      public HySTime GetStartTime()
      {
         return m_csStartTime;
      }
      /// <summary>計算目標時刻を設定する</summary>
      public void SetGoalTime(HySTime csTime)
      {
         m_csGoalTime = csTime;
      }
      /// <summary>計算目標時刻を取得する</summary>
      public HySTime GetGoalTime()
      {
         return m_csGoalTime;
      }
      /// <summary>現在時刻を設定する</summary>
      public void SetSimuTime(HySTime csTime)
      {
         // The current time is its own object, so advancing it does not move the start time unless
         // the same instance was set for both.
         m_csSimuTime = csTime;
      }
      /// <summary>現在時刻を取得する</summary>
      public HySTime GetSimuTime()
      {
         return m_csSimuTime;
      }
      /// <summary>計算刻み時間を設定する</summary>
      public void SetDeltaTime(HySTime csTime)
      {
         m_csDeltaTime = csTime;
      }
      /// <summary>計算刻み時間を取得する</summary>
      public HySTime GetDeltaTime()
      {
         return m_csDeltaTime;
      }
   }
}
