/*
 * Keeps a time-series line as two parallel lists of times and values, so index i in one matches
 * index i in the other. Values can be read by position or walked with a cursor: call
 * SetCursorFirst, read GetCursorTime and GetCursorData, and advance with MoveCursorNext while the
 * cursor is below GetCount. CopyData replaces both lists with copies of another series' lists. It
 * leaves this series' data meaning and cursor unchanged.
 */
using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 時系列の折れ線グラフデータ：データの意味と、時刻と値の組（カーソルで辿る）
   /// </summary>
   [Serializable]
   public class HySGraphLineTimeSeries : HySDataRoot
   {
      /// <summary>データの意味</summary>
      protected HySObjectKind m_csDataMeaning;
      /// <summary>時刻</summary>
      protected List<HySTime> m_csTime = new List<HySTime>();
      /// <summary>値</summary>
      protected List<double> m_dData = new List<double>();
      /// <summary>カーソル位置</summary>
      protected int m_iCursor;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGraphLineTimeSeries(HySObjectKind csDataMeaning)
      {
         m_csDataMeaning = csDataMeaning;
      }
      /// <summary>データの意味を取得する</summary>
      public HySObjectKind GetDataMeaning()
      {
         return m_csDataMeaning;
      }
      /// <summary>データの意味を設定する</summary>
      public void SetDataMeaning(HySObjectKind csDataMeaning)
      {
         m_csDataMeaning = csDataMeaning;
      }
      /// <summary>時刻と値を加える</summary>
      public void AddData(HySTime csTime, double dData)
      {
         // Both lists grow together here; adding to only one would break the pairing that GetTime,
         // GetData and the cursor readers rely on.
         m_csTime.Add(csTime);
         m_dData.Add(dData);
      }
      /// <summary>時刻と値を複写する</summary>
      public void CopyData(HySGraphLineTimeSeries csOrg)
      {
         m_csTime = new List<HySTime>(csOrg.m_csTime);
         m_dData = new List<double>(csOrg.m_dData);
      }
      /// <summary>データ数を取得する</summary>
      public long GetCount()
      {
         return m_dData.Count;
      }
      /// <summary>位置（0から）の時刻を取得する</summary>
      public HySTime GetTime(long lIdx)
      {
         return m_csTime[(int)lIdx];
      }
      /// <summary>位置（0から）の値を取得する</summary>
      public double GetData(long lIdx)
      {
         return m_dData[(int)lIdx];
      }
      /// <summary>カーソルを先頭へ移す</summary>
      public void SetCursorFirst()
      {
         m_iCursor = 0;
      }
      /// <summary>カーソル位置の時刻を取得する</summary>
      public HySTime GetCursorTime()
      {
         return m_csTime[m_iCursor];
      }
      /// <summary>カーソル位置の値を取得する</summary>
      public double GetCursorData()
      {
         return m_dData[m_iCursor];
      }
      /// <summary>カーソルを次へ移す</summary>
      public void MoveCursorNext()
      {
         // There is no bound check: once past the last pair, the cursor readers throw, so a loop
         // must stop when the cursor reaches GetCount.
         m_iCursor++;
      }
   }
}
