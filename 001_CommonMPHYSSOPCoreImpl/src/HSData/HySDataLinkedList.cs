using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// データのリスト（追加順）
   /// </summary>
   [Serializable]
   public class HySDataLinkedList : HySDataRoot
   {
      /// <summary>
      /// データ
      /// </summary>
      protected List<HySDataRoot> m_csList = new List<HySDataRoot>();
      /// <summary>
      /// カーソル位置
      /// </summary>
      protected int m_iCursor;

      /// <summary>
      /// 末尾に追加する
      /// </summary>
      public void AddLast(HySDataRoot csData)
      {
         m_csList.Add(csData);
      }
      /// <summary>
      /// データ数を取得する
      /// </summary>
      public long GetCount()
      {
         return m_csList.Count;
      }
      /// <summary>
      /// 位置（0から）のデータを取得する
      /// </summary>
      public HySDataRoot GetData(long lIdx)
      {
         return m_csList[(int)lIdx];
      }
      /// <summary>
      /// 位置（0から）に挿入する
      /// </summary>
      public void InsertData(long lIdx, HySDataRoot csData)
      {
         m_csList.Insert((int)lIdx, csData);
      }
      /// <summary>
      /// 位置（0から）のデータを外して返す
      /// </summary>
      public HySDataRoot RemoveData(long lIdx)
      {
         HySDataRoot csData = m_csList[(int)lIdx];
         m_csList.RemoveAt((int)lIdx);
         return csData;
      }
      /// <summary>
      /// データを外す
      /// </summary>
      public void RemoveData(HySDataRoot csData)
      {
         m_csList.Remove(csData);
      }
      /// <summary>
      /// 全データを外す
      /// </summary>
      public void Clear()
      {
         m_csList.Clear();
      }
      /// <summary>
      /// カーソルを先頭へ移す
      /// </summary>
      public void SetCursorFirst()
      {
         m_iCursor = 0;
      }
      /// <summary>
      /// カーソル位置のデータを取得する（末尾を過ぎたら null）
      /// </summary>
      public HySDataRoot GetCursorData()
      {
         return m_iCursor < m_csList.Count ? m_csList[m_iCursor] : null;
      }
      /// <summary>
      /// カーソルを次へ移す
      /// </summary>
      public void MoveCursorNext()
      {
         m_iCursor++;
      }
   }
}
