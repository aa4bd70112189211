/*
 * Holds riverbed data for one data meaning: riverbed heights keyed by position, kept in key order
 * by a sorted dictionary, and a list of per-time value lines along the channel.
 * CreateTimeSerialKilo makes a line, stores it, and returns it so the caller can fill its values
 * with AddData.
 */
using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 河床縦断データ：位置毎の河床高と、時刻毎の縦断方向の値の並び
   /// </summary>
   [Serializable]
   public class HySRiverbedSerialData : HySDataRoot
   {
      /// <summary>データの意味</summary>
      protected HySObjectKind m_csDataMeaning;
      /// <summary>位置（1から）毎の河床高</summary>
      protected SortedDictionary<long, double> m_csAltitude = new SortedDictionary<long, double>();
      /// <summary>時刻毎の縦断方向の値</summary>
      protected List<HySGraphLineLaneKilo> m_csKilo = new List<HySGraphLineLaneKilo>();

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySRiverbedSerialData(HySObjectKind csDataMeaning)
      {
         m_csDataMeaning = csDataMeaning;
      }
      /// <summary>位置（1から）の河床高を設定する</summary>
      public void SetAltitudeData(long lPos, double dAltitude)
      {
         // Setting a position that already exists overwrites its height; positions need not be set
         // in order.
         m_csAltitude[lPos] = dAltitude;
      }
      /// <summary>時刻の縦断方向の値の並びを作って加える</summary>
      public HySGraphLineLaneKilo CreateTimeSerialKilo(HySObjectKind csDataMeaning, HySTime csTime)
      {
         HySGraphLineLaneKilo csKilo = new HySGraphLineLaneKilo(csDataMeaning, csTime);
         m_csKilo.Add(csKilo);
         return csKilo;
      }
      /// <summary>縦断方向の値の並びの数を取得する</summary>
      public long GetTimeSerialKiloCount()
      {
         return m_csKilo.Count;
      }
      /// <summary>位置（0から）の縦断方向の値の並びを取得する</summary>
      public HySGraphLineLaneKilo GetTimeSerialKilo(long lIdx)
      {
         // Lines are indexed from 0 in the order they were created, independent of the height
         // positions.
         return m_csKilo[(int)lIdx];
      }
   }
}
