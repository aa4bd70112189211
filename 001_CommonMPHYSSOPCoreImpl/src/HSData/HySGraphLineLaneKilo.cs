/*
 * Holds one time's values along the channel in distance-mark order. The constructor fixes the data
 * meaning and the time, AddData appends values in that order, and GetCount and GetData read them
 * back by zero-based position.
 */
using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// ある時刻の縦断方向（距離標の順）の値の並び
   /// </summary>
   [Serializable]
   public class HySGraphLineLaneKilo : HySDataRoot
   {
      /// <summary>データの意味</summary>
      protected HySObjectKind m_csDataMeaning;
      /// <summary>時刻</summary>
      protected HySTime m_csTime;
      /// <summary>値（距離標の順）</summary>
      protected List<double> m_dData = new List<double>();

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGraphLineLaneKilo(HySObjectKind csDataMeaning, HySTime csTime)
      {
         m_csDataMeaning = csDataMeaning;
         m_csTime = csTime;
      }
      /// <summary>値を加える</summary>
      public void AddData(double dData)
      {
         m_dData.Add(dData);
      }
      /// <summary>時刻を取得する</summary>
      public HySTime GetTime()
      {
         return m_csTime;
      }
      /// <summary>値の数を取得する</summary>
      public long GetCount()
      {
         return m_dData.Count;
      }
      /// <summary>位置（0から）の値を取得する</summary>
      public double GetData(long lIdx)
      {
         // An index outside 0 to GetCount()-1 makes the list throw ArgumentOutOfRangeException.
         return m_dData[(int)lIdx];
      }
   }
}
