/*
 * Keeps records in time order and reads them through a cursor. AddData inserts each record after
 * every record whose time is not later. It then drops the oldest record when a positive limit is
 * exceeded and IsOldestRemovable allows it, and copies the newest record's time into the last
 * time. Subclasses supply CreateNewRecord, and SetCursorPlus, GetCursorData and MoveCursorNext
 * walk the records after a given time.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 時系列：レコードを時刻順に保持し（最大保持数を超え、外してよければ古いものから外す）、カーソルで辿る
   /// </summary>
   [Serializable]
   public abstract class HySTimeSeriesBase : HySDataRoot
   {
      /// <summary>レコード（時刻順）</summary>
      protected HySDataLinkedList m_csDataList = new HySDataLinkedList();
      /// <summary>最大保持数（0以下は無制限）</summary>
      protected long m_lMaxDataNum;
      /// <summary>最新の時刻</summary>
      protected HySTime m_csLastTime = new HySTime(0);
      /// <summary>カーソル位置</summary>
      protected long m_lCursor;

      /// <summary>系列に合う新しいレコードを作る</summary>
      public abstract HySTimeRecordIF CreateNewRecord();

      /// <summary>
      /// レコードを時刻順の位置に加え、最大保持数を超え、外してよければ最も古いレコードを外す
      /// </summary>
      public virtual void AddData(HySTimeRecordIF csRecord)
      {
         long lPos = m_csDataList.GetCount();
         // Scans back from the end while the previous record is later, so records with equal times
         // keep their arrival order. With times 10, 20, 30, a new record at 20 is inserted at
         // position 2, after the existing 20.
         while (lPos > 0 && GetData(lPos - 1).GetLastTime().After(csRecord.GetLastTime()))
         {
            lPos--;
         }
         m_csDataList.InsertData(lPos, csRecord);
         if (m_lMaxDataNum > 0 && m_csDataList.GetCount() > m_lMaxDataNum && IsOldestRemovable())
         {
            m_csDataList.RemoveData(0);
         }
         // The list is non-empty here, so GetLastData is not null. The last time follows the
         // newest record even when the new one was inserted earlier.
         SetLastTime(GetLastData().GetLastTime());
      }
      /// <summary>最も古いレコードを外してよいか</summary>
      protected virtual bool IsOldestRemovable()
      {
         return true;
      }
      /// <summary>最大保持数を設定する</summary>
      public void SetMaxHoldDataNum(long lMaxDataNum)
      {
         m_lMaxDataNum = lMaxDataNum;
      }
      /// <summary>レコード数を取得する</summary>
      public long GetCount()
      {
         return m_csDataList.GetCount();
      }
      /// <summary>全レコードを外す</summary>
      public void Clear()
      {
         // Leaves the stored last time and the cursor as they were.
         m_csDataList.Clear();
      }
      /// <summary>位置（0から）のレコードを取得する</summary>
      public HySTimeRecordIF GetData(long lIdx)
      {
         return (HySTimeRecordIF)m_csDataList.GetData(lIdx);
      }
      /// <summary>最新のレコードを取得する（なければ null）</summary>
      public HySTimeRecordIF GetLastData()
      {
         return GetCount() == 0 ? null : GetData(GetCount() - 1);
      }
      /// <summary>最新のレコードを外して返す（なければ null）</summary>
      public HySTimeRecordIF RemoveLastData()
      {
         return GetCount() == 0 ? null : (HySTimeRecordIF)m_csDataList.RemoveData(GetCount() - 1);
      }
      /// <summary>最新の時刻を設定する</summary>
      public void SetLastTime(HySTime csTime)
      {
         m_csLastTime = csTime.Clone();
      }
      /// <summary>最新の時刻を取得する</summary>
      public HySTime GetLastTime()
      {
         return m_csLastTime;
      }
      /// <summary>最新の時刻が指定時刻より後か</summary>
      public bool After(HySTime csTime)
      {
         return m_csLastTime.After(csTime);
      }
      /// <summary>カーソルを先頭へ移す</summary>
      public void SetCursorFirst()
      {
         m_lCursor = 0;
      }
      /// <summary>
      /// カーソルを指定時刻より後の最初のレコードへ移す
      /// </summary>
      /// <returns>カーソルから末尾までのレコード数</returns>
      public long SetCursorPlus(HySTime csTime)
      {
         m_lCursor = 0;
         // With records at 10, 20, 30 and time 20, the cursor stops at index 2 and 1 is returned.
         // A time at or after the last record leaves the cursor at GetCount and returns 0.
         while (m_lCursor < GetCount() && !GetData(m_lCursor).GetLastTime().After(csTime))
         {
            m_lCursor++;
         }
         return GetCount() - m_lCursor;
      }
      /// <summary>カーソル位置のレコードを取得する（末尾を過ぎたら null）</summary>
      public HySTimeRecordIF GetCursorData()
      {
         return m_lCursor < GetCount() ? GetData(m_lCursor) : null;
      }
      /// <summary>カーソル位置の時刻を取得する</summary>
      public HySTime GetCursorTime()
      {
         // Unlike GetCursorData, this throws once the cursor is past the end.
         return GetData(m_lCursor).GetLastTime();
      }
      /// <summary>逆シリアル化後の処理</summary>
      public virtual void PostDeserialize()
      {
      }
      /// <summary>カーソルを次へ移す</summary>
      public void MoveCursorNext()
      {
         m_lCursor++;
      }
   }
}
