/*
 * Buffers events posted from any thread and delivers them, on whichever thread calls
 * DispatchEvent, to the controller registered for each event's destination ID. Queue access is
 * guarded by a lock on the queue, and controllers are called outside that lock.
 */
using System.Collections;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController
{
   /// <summary>
   /// イベントマネージャ：どのスレッドからのイベントも溜め、
   /// DispatchEvent を呼ぶスレッドで送信先オブジェクトIDのコントローラへ渡す。
   /// </summary>
   public class HySEventManager : HySEventMngRoot
   {
      /// <summary>未配信のイベント</summary>
      protected Queue m_csQueue = new Queue();
      /// <summary>送信先オブジェクトID毎のコントローラ</summary>
      protected Hashtable m_csControllerTbl = new Hashtable();

      /// <summary>
      /// 送信先オブジェクトIDのコントローラを登録する
      /// </summary>
      public void SetController(long lObjID, HySControllerRoot csCtl)
      {
         // The indexer overwrites, so registering a second controller for the same ID replaces the
         // first.
         m_csControllerTbl[lObjID] = csCtl;
      }
      /// <summary>
      /// イベントを溜める
      /// </summary>
      public bool PutEvent(HySSysEvent csEvent)
      {
         lock (m_csQueue)
         {
            m_csQueue.Enqueue(csEvent);
         }
         return true;
      }
      /// <summary>
      /// 今溜まっているイベントを順に送信先へ渡す（配信中に溜まったものは次の回に渡す）
      /// </summary>
      public void DispatchEvent()
      {
         int iCount;
         lock (m_csQueue)
         {
            // The count is fixed up front so that events posted during callbacks wait for the next
            // call. With 3 queued, a callback that posts a reply makes 4, yet only 3 are delivered
            // now.
            iCount = m_csQueue.Count;
         }
         for (int iIdx = 0; iIdx < iCount; iIdx++)
         {
            HySEventObject csEvent;
            lock (m_csQueue)
            {
               csEvent = (HySEventObject)m_csQueue.Dequeue();
            }
            HySControllerRoot csCtl = m_csControllerTbl[csEvent.GetTo()] as HySControllerRoot;
            if (csCtl != null)
            {
               csCtl.EventCallback(csEvent);
            }
            else
            {
               // An event with no registered controller is logged and dropped.
               HySLog.LogOut(HySLog.TRIAL_RUN, "HySEventManager::DispatchEvent", "no controller for " + csEvent.GetTo());
            }
         }
      }
   }
}
