/*
 * Base business procedure holding a sim kind (COMMON_SYS_BUSIPROCEDURE unless set), a controller,
 * a factory manager and a running flag. Initialize and Terminate only set and clear the flag,
 * while EventCallback and ExitOK accept everything and leave real work to derived classes. Every
 * outgoing event goes through PutEvent to the controller, so a controller must come from the
 * constructor or SetController before the first post.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSBusiProc;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSBusiProc
{
   /// <summary>
   /// システム業務プロシージャ（業務プロシージャの基底実装）
   /// </summary>
   public class HySSysBusiProcedure : HySBusiProcedure
   {
      /// <summary>業務種別</summary>
      protected HySKind m_csSimKind = HySDefine.COMMON_SYS_BUSIPROCEDURE;
      /// <summary>業務コントローラ</summary>
      protected HySControllerRoot m_csController;
      /// <summary>ファクトリマネージャ</summary>
      protected HySFactoryMng m_csFactoryMng;
      /// <summary>起動中フラグ</summary>
      protected bool m_bWorkFlg;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="csController">業務コントローラ</param>
      public HySSysBusiProcedure(HySControllerRoot csController)
      {
         // A null controller is accepted here, as HySDispBusiProcedure passes null, and can be
         // supplied later through SetController.
         m_csController = csController;
      }
      /// <summary>業務種別を設定する</summary>
      public virtual void SetSimKind(HySKind csSimKind)
      {
         m_csSimKind = csSimKind;
      }
      /// <summary>業務種別を取得する</summary>
      public virtual HySKind GetSimKind()
      {
         return m_csSimKind;
      }
      /// <summary>業務コントローラを設定する</summary>
      public virtual void SetController(HySControllerRoot csCtl)
      {
         m_csController = csCtl;
      }
      /// <summary>ファクトリマネージャを設定する</summary>
      public virtual void SetFactoryMng(HySFactoryMng csFactoryMng)
      {
         m_csFactoryMng = csFactoryMng;
      }
      /// <summary>初期化</summary>
      public virtual bool Initialize()
      {
         m_bWorkFlg = true;
         return true;
      }
      /// <summary>終了処理</summary>
      public virtual bool Terminate()
      {
         m_bWorkFlg = false;
         return true;
      }
      /// <summary>イベントコールバック</summary>
      public virtual bool EventCallback(HySSysEvent csEvent)
      {
         return true;
      }
      /// <summary>イベントを業務コントローラへ送る</summary>
      public virtual bool PutEvent(HySSysEvent csEvent)
      {
         // Returns the controller's own result; with no controller set this throws
         // NullReferenceException.
         return m_csController.PutEvent(csEvent);
      }
      /// <summary>終了してよいか</summary>
      public virtual bool ExitOK()
      {
         // Never holds up exit.
         return true;
      }
   }
}
