namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// ビューフォーム（スクリーンの表示を受け持つ画面。表示するプログラムが作ってスクリーンに渡す）
   /// </summary>
   public interface HySViewForm
   {
      /// <summary>スクリーンを設定する</summary>
      void SetScreen(HySRoot csScreen);
   }
}
