using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// グラフのビューフォーム
   /// </summary>
   public interface HySViewFormBaseIF : HySViewForm
   {
      /// <summary>初期化</summary>
      void Initialize();
      /// <summary>終了処理</summary>
      void Terminate();
      /// <summary>表示する</summary>
      void Show();
      /// <summary>隠す</summary>
      void Hide();
      /// <summary>描き直す</summary>
      void Renew();
      /// <summary>閉じる</summary>
      void Close();
      /// <summary>表示を始める</summary>
      void InitiateScreen();
      /// <summary>イベントを受ける</summary>
      bool EventCallback(HySSysEvent csEvent);
   }
}
