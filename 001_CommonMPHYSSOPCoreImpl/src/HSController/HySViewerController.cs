/*
 * Links one viewer to the event manager: the constructor registers this object as the receiver of
 * viewer-addressed events and as the viewer's controller. Events from the viewer leave through
 * PutEvent marked as sent by the viewer, and viewer-addressed events arrive through EventCallback.
 * TryWatchEvent drains the shared queue on the calling thread, so callbacks for every destination
 * run there.
 */
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController
{
   /// <summary>
   /// ビューアコントローラ：ビューア宛てのイベントをビューアへ渡し、
   /// ビューアからのイベントをイベントマネージャへ送る。
   /// </summary>
   public class HySViewerController : HySControllerRoot
   {
      /// <summary>イベントマネージャ</summary>
      protected HySEventManager m_csEventMng;
      /// <summary>ビューア</summary>
      protected HySSysUnit m_csViewer;

      /// <summary>
      /// コンストラクタ（イベントマネージャにビューア宛ての受け手として登録する）
      /// </summary>
      public HySViewerController(HySSysUnit csViewer, HySEventManager csEventMng)
      {
         m_csViewer = csViewer;
         m_csEventMng = csEventMng;
         m_csEventMng.SetController(HySSysEvent.OBJID_VIEWER, this);
         csViewer.SetController(this);
      }
      /// <summary>
      /// 溜まったイベントを配信する（ビューアのループから呼ばれる）
      /// </summary>
      public void TryWatchEvent()
      {
         m_csEventMng.DispatchEvent();
      }
      /// <summary>
      /// ビューア宛てイベントをビューアへ渡す
      /// </summary>
      public bool EventCallback(HySSysEvent csEvent)
      {
         return m_csViewer.EventCallback(csEvent);
      }
      /// <summary>
      /// ビューアからのイベントをイベントマネージャへ送る
      /// </summary>
      public bool PutEvent(HySSysEvent csEvent)
      {
         // Any sender the caller set is overwritten.
         csEvent.SetFrom(HySSysEvent.OBJID_VIEWER);
         return m_csEventMng.PutEvent(csEvent);
      }
   }
}
