using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// ビューアジョブインターフェース
   /// </summary>
   public interface HySViewerJob
   {
      /// <summary>ビューアを設定する</summary>
      void SetViewer(HySViewer csViewer);
      /// <summary>業務種別を取得する</summary>
      HySKind GetSimKind();
      /// <summary>スクリーンファクトリを設定する</summary>
      void SetScreenFactory(HySScreenFactory csScreenFactory);
      /// <summary>ビューフォームファクトリを設定する</summary>
      void SetViewFormFactory(HySViewFormFactory csViewFormFactory);
      /// <summary>初期化</summary>
      bool Initialize();
      /// <summary>終了処理</summary>
      bool Terminate();
      /// <summary>イベントコールバック</summary>
      bool EventCallback(HySSysEvent csEvent);
   }
}
