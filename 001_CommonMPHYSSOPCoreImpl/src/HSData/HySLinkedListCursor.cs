/*
 * A list kept in insertion order with a single cursor for walking it. HySLinkedListTime and
 * HySLinkedListDouble are this list fixed to HySTime and double. Items are appended with AddLast
 * and read at the cursor after SetCursorFirst or SetCursorLast positions it.
 */
using System;
using System.Collections.Generic;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// カーソル付きのリスト（追加順）：HySLinkedListTime、HySLinkedListDouble の共通部
   /// </summary>
   [Serializable]
   public class HySLinkedListCursor<T>
   {
      /// <summary>データ</summary>
      protected List<T> m_csList = new List<T>();
      /// <summary>カーソル位置</summary>
      protected int m_iCursor;

      /// <summary>データ数を取得する</summary>
      public long GetCount()
      {
         return m_csList.Count;
      }
      /// <summary>全データを外す</summary>
      public void Clear()
      {
         m_csList.Clear();
         // Returns the cursor to the start so a later walk begins at the first newly added item.
         m_iCursor = 0;
      }
      /// <summary>末尾に追加する</summary>
      public void AddLast(T csData)
      {
         m_csList.Add(csData);
      }
      /// <summary>末尾のデータを外す</summary>
      public void RemoveLastData()
      {
         // Throws on an empty list because the index becomes -1. The cursor is not moved, so it
         // may then point past the end.
         m_csList.RemoveAt(m_csList.Count - 1);
      }
      /// <summary>カーソル位置のデータを取得する</summary>
      public T GetCursorData()
      {
         return m_csList[m_iCursor];
      }
      /// <summary>カーソルを先頭へ移す</summary>
      public void SetCursorFirst()
      {
         m_iCursor = 0;
      }
      /// <summary>カーソルを末尾へ移す</summary>
      public void SetCursorLast()
      {
         // On an empty list Count-1 is -1, so Max keeps the cursor at 0; with 3 items it becomes
         // 2.
         m_iCursor = Math.Max(m_csList.Count - 1, 0);
      }
      /// <summary>カーソルを次へ移す</summary>
      public void MoveCursorNext()
      {
         m_iCursor++;
      }
      /// <summary>カーソルを前へ移す（先頭ではそのまま）</summary>
      public void MoveCursorPrev()
      {
         // At position 0 the cursor stays at 0 instead of going negative.
         m_iCursor = Math.Max(m_iCursor - 1, 0);
      }
   }

   /// <summary>
   /// 時刻のリスト（カーソル付き）
   /// </summary>
   [Serializable]
   public class HySLinkedListTime : HySLinkedListCursor<HySTime>
   {
   }

   /// <summary>
   /// 実数のリスト（カーソル付き）
   /// </summary>
   [Serializable]
   public class HySLinkedListDouble : HySLinkedListCursor<double>
   {
   }
}
