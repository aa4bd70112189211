using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// ビューアインターフェース
   /// </summary>
   public interface HySViewer
   {
      /// <summary>
      /// 終了指示
      /// </summary>
      void Exit();
      /// <summary>
      /// イベントを送る
      /// </summary>
      bool PutEvent(HySSysEvent csEvent);
   }
}
