/*
 * A first-in first-out queue for passing objects between threads. Pushers add items, and
 * PullObject blocks until an item arrives. Every operation locks the same inner Queue, which is
 * also the monitor that PushObject pulses and PullObject waits on.
 */
using System.Collections;
using System.Threading;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// スレッド間の待ち行列（取り出しは到着まで待つ）
   /// </summary>
   public class HySQueue
   {
      /// <summary>待ち行列</summary>
      protected Queue m_csQueue;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="iCapacity">初期容量</param>
      public HySQueue(int iCapacity)
      {
         m_csQueue = new Queue(iCapacity);
      }
      /// <summary>
      /// 末尾に入れる
      /// </summary>
      public bool PushObject(object csObj)
      {
         lock (m_csQueue)
         {
            m_csQueue.Enqueue(csObj);
            // Each push wakes one waiting puller, matching the one new item.
            Monitor.Pulse(m_csQueue);
         }
         return true;
      }
      /// <summary>
      /// 先頭を取り出す（空なら到着まで待つ）
      /// </summary>
      public object PullObject()
      {
         lock (m_csQueue)
         {
            // The count is checked again after waking, because another puller may have taken the
            // item first.
            while (m_csQueue.Count == 0)
            {
               Monitor.Wait(m_csQueue);
            }
            return m_csQueue.Dequeue();
         }
      }
      /// <summary>
      /// 条件に合うものを取り除く（残りの順はそのまま）
      /// </summary>
      public void RemoveObject(System.Predicate<object> csMatch)
      {
         lock (m_csQueue)
         {
            // The original length is counted so each item is dequeued exactly once. Kept items go
            // back to the tail in order, so removing b from a, b, c leaves a, c.
            for (int iCount = m_csQueue.Count; iCount > 0; iCount--)
            {
               object csObj = m_csQueue.Dequeue();
               if (!csMatch(csObj))
               {
                  m_csQueue.Enqueue(csObj);
               }
            }
         }
      }
   }
}
