/*
 * Abstract base class for screens. It holds the target business kind, the screen ID and the
 * viewer, and sends outgoing events through that viewer. Subclasses must supply the display
 * lifecycle, the view-kind checks, incoming event handling and the view-form binding. The target
 * kind starts as the common display business kind from HySDefine. SetViewer must be called before
 * PutEvent, because PutEvent goes straight to the stored viewer.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSViewer;

namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
   /// <summary>
   /// スクリーンの基底クラス：表示形式、業務種別とIDを持ち、イベントをビューアから送る
   /// （表示するプログラムがビューア・ビューフォームを渡す）
   /// </summary>
   public abstract class HySScreenBase : HySRoot
   {
      /// <summary>宛先の業務種別</summary>
      protected HySKind m_csSimKindID = HySDefine.COMMON_DISP_BUSIPROCEDURE;
      /// <summary>スクリーンID</summary>
      protected HySID m_csID;
      /// <summary>ビューア</summary>
      protected HySViewer m_csViewer;

      /// <summary>ビューアとスクリーンIDを設定する</summary>
      public virtual void SetViewer(HySViewer csViewer, HySID csID)
      {
         // Both the viewer and the ID are overwritten on each call, so the most recent call wins.
         m_csViewer = csViewer;
         m_csID = csID;
      }
      /// <summary>イベントをビューアから送る</summary>
      public virtual bool PutEvent(HySEventObject csEvent)
      {
         // The viewer's result is returned unchanged. If no viewer has been set, this throws
         // NullReferenceException.
         return m_csViewer.PutEvent(csEvent);
      }
      /// <summary>表示形式を取得する</summary>
      public abstract HySKind GetViewKind();
      /// <summary>表示形式が同じか</summary>
      public abstract bool EqualViewKind(HySKind csViewKindID);
      /// <summary>初期化</summary>
      public abstract void Initialize();
      /// <summary>終了処理</summary>
      public abstract void Terminate();
      /// <summary>表示する</summary>
      public abstract void ShowScreen();
      /// <summary>隠す</summary>
      public abstract void HideScreen();
      /// <summary>描き直す</summary>
      public abstract void RenewScreen();
      /// <summary>閉じる</summary>
      public abstract void CloseScreen();
      /// <summary>表示を始める</summary>
      public abstract void InitiateScreen();
      /// <summary>イベントを受ける</summary>
      public abstract bool EventCallback(HySSysEvent csEvent);
      /// <summary>表示データのイベントを受ける</summary>
      public abstract void SetDispEventData(HySSysEvent csEvent);
      /// <summary>ビューフォームを設定する</summary>
      public abstract void SetViewForm(HySViewForm csViewForm);
   }
}
