/*
 * Base class for GIS screens that keeps the view form it is given and links that form back to the
 * screen. SetViewForm must run before Initialize, which hands this screen to the stored view. The
 * lifecycle overrides here do nothing, and the view-kind and event members stay abstract.
 */
using CommonMP.HYSSOP.Interface.HSViewer;

namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
   /// <summary>
   /// GISスクリーンの基底クラス：渡されたビューを GIS ビューとして持つ
   /// </summary>
   public abstract class HySGISScreenBase : HySScreenBase
   {
      /// <summary>GISビュー</summary>
      protected HySViewForm m_csGISView;

      /// <summary>GISビューを設定する</summary>
      public override void SetViewForm(HySViewForm csViewForm)
      {
         m_csGISView = csViewForm;
      }
      /// <summary>初期化</summary>
      public override void Initialize()
      {
         // m_csGISView is null until SetViewForm is called, so calling Initialize first throws
         // NullReferenceException.
         m_csGISView.SetScreen(this);
      }
      /// <summary>終了処理</summary>
      public override void Terminate()
      {
      }
      /// <summary>表示する</summary>
      public override void ShowScreen()
      {
      }
      /// <summary>隠す</summary>
      public override void HideScreen()
      {
      }
      /// <summary>描き直す</summary>
      public override void RenewScreen()
      {
      }
      /// <summary>閉じる</summary>
      public override void CloseScreen()
      {
      }
      /// <summary>表示を始める</summary>
      public override void InitiateScreen()
      {
      }
   }
}
