/*
 * Holds the water level and discharge pairs for one point, kept in the order they are added, for a
 * water level and discharge (HQ) graph. Each pair is stored as a two-element array, and values are
 * read back by position.
 */
using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// HQグラフデータ：地点の水位と流量の組
   /// </summary>
   [Serializable]
   public class HySGraphHQ : HySDataRoot
   {
      /// <summary>地点ID</summary>
      protected HySID m_csPointID;
      /// <summary>水位と流量の組</summary>
      protected List<double[]> m_csHQ = new List<double[]>();

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGraphHQ(HySID csPointID)
      {
         m_csPointID = csPointID;
      }
      /// <summary>水位と流量を加える</summary>
      public void AddHQData(double dWaterLevel, double dDischarge)
      {
         // Index 0 holds the water level and index 1 the discharge, which the getters below rely
         // on.
         m_csHQ.Add(new[] { dWaterLevel, dDischarge });
      }
      /// <summary>組の数を取得する</summary>
      public long GetCount()
      {
         return m_csHQ.Count;
      }
      /// <summary>位置（0から）の水位を取得する</summary>
      public double GetWaterLevel(long lIdx)
      {
         // An index outside 0 to count - 1 throws ArgumentOutOfRangeException.
         return m_csHQ[(int)lIdx][0];
      }
      /// <summary>位置（0から）の流量を取得する</summary>
      public double GetDischarge(long lIdx)
      {
         // Reads the second element of the stored pair.
         return m_csHQ[(int)lIdx][1];
      }
   }
}
