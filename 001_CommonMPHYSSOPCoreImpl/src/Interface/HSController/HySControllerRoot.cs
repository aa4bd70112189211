using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSController
{
   /// <summary>
   /// コントローラの基底インターフェース
   /// </summary>
   public interface HySControllerRoot
   {
      /// <summary>
      /// イベントを受け取り配下へ渡す
      /// </summary>
      bool EventCallback(HySSysEvent csEvent);
      /// <summary>
      /// イベントをイベントマネージャへ送る
      /// </summary>
      bool PutEvent(HySSysEvent csEvent);
   }
}
