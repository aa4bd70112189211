using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSController
{
   /// <summary>
   /// コントローラに登録されるシステムユニットのインターフェース
   /// </summary>
   public interface HySSysUnit
   {
      /// <summary>
      /// コントローラを設定する
      /// </summary>
      void SetController(HySControllerRoot csCtl);
      /// <summary>
      /// イベントコールバック
      /// </summary>
      bool EventCallback(HySSysEvent csEvent);
      /// <summary>
      /// 終了してよいか
      /// </summary>
      bool ExitOK();
   }
}
