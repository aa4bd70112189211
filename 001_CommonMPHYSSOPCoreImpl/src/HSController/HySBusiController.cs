/*
 * Hosts the business procedures and routes calls to them. SetFactoryManager must run before
 * Initialize. Initialize registers a system procedure and then one procedure from each
 * business-procedure factory that the manager holds. Procedures are kept in a hashtable keyed by
 * their kind string and in a list of keys in load order: WakeUp and ExitOK walk the list forward,
 * and ShutDown walks it backward. EventCallback sends an event to the procedure named by its
 * target kind, or offers it to every procedure in reverse order, and PutEvent passes outgoing
 * events to the event manager set by SetEventManager.
 */
using CommonMP.HYSSOP.CoreImpl.HSBusiProc;
using CommonMP.HYSSOP.Interface.HSBusiProc;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;
using System.Collections;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
namespace CommonMP.HYSSOP.CoreImpl.HSController
{
   public class HySBusiController : HySControllerRoot 
   {
      protected HySEventManager             m_csEventMng;
      protected HySFactoryMng        m_csFactoryManager;

      /// <summary>
      /// Maps each kind string to its procedure. A second procedure with the same kind replaces the
      /// first here, but its key is still added to the list again.
      /// </summary>
      protected Hashtable m_csBusiProcTbl = new Hashtable();
      protected IList    m_csBusiProcKeyList = new ArrayList();
      /// <summary>
      /// Stays equal to the key list's length; the loops use it as their bound instead of the
      /// list's count.
      /// </summary>
      protected long     m_lBusiProcNum;

      public HySBusiController() 
      {
      }
      /// <summary>
      /// ファクトリマネージャを設定する。
      /// </summary>
      /// <param name="csFactoryManager"></param>
      public void SetFactoryManager(HySFactoryMng csFactoryManager)
      {
         m_csFactoryManager = csFactoryManager;
      }
      /// <summary>
      /// 業務コントローラの初期化
      /// </summary>
      /// <returns></returns>
      public virtual bool Initialize()
      {

        
         // The system procedure is loaded first, so it is initialized first and terminated last.
         SetSysUnit(new HySSysBusiProcedure(this));

         HySBusiProcFactory csBusiProcFactory = null;
         HySBusiProcedure csBusiProc = null;
         long i, lFactoryCount = m_csFactoryManager.GetFactoryNum();
         for (i = 0; i < lFactoryCount; i++)
         {
            // Factories of any other type give null from the as cast and are skipped.
            csBusiProcFactory = m_csFactoryManager.GetFactory(i) as HySBusiProcFactory;

            if (csBusiProcFactory != null)
            {  
               csBusiProc = csBusiProcFactory.CreateBusiProcedure();
               // The kind must be set before SetSysUnit, because LoadBusiProcedure keys the table
               // by it.
               csBusiProc.SetSimKind(csBusiProcFactory.GetSimKind());
               csBusiProc.SetController(this);
               csBusiProc.SetFactoryMng(m_csFactoryManager);
               SetSysUnit(csBusiProc);
            }
         }
         return true;
      }
      /// <summary>
      /// プロセス登録
      /// </summary>
      public virtual void LoadBusiProcedure(HySBusiProcedure csPrc)
      {
         // GetSimKind must not return null here; the table key is the kind's string form.
         csPrc.SetController(this) ;
         HySKind               csKindID ;
         HySString             csStr ;
         csKindID = csPrc.GetSimKind() ;
         csStr = (HySString)csKindID.GetString() ;

         m_csBusiProcTbl[csStr.ToString()] = csPrc ;
         m_lBusiProcNum++ ;
         m_csBusiProcKeyList.Add(csStr) ;
      }
      /// <summary>
      /// 初期化
      /// </summary>
      /// <returns></returns>
      public virtual bool WakeUp()
      {
         bool bResult = false;
         long lCount;
         // Stops at the first procedure whose Initialize returns false. If no listed key finds a
         // procedure, the result stays false.
         for (lCount = 1; lCount <= m_lBusiProcNum; lCount++)
         {
            HySString csKeyName = (HySString)m_csBusiProcKeyList[(int)lCount - 1];
            HySBusiProcedure csBusiProc = m_csBusiProcTbl[csKeyName.ToString()] as HySBusiProcedure;
               
            if (csBusiProc != null)
            {
               bResult = csBusiProc.Initialize();

               if (!bResult)
               {
                  break;
               }
            }
         }
         return bResult;
      }
      /// <summary>
      /// 終了処理
      /// </summary>
      /// <returns></returns>
      public virtual bool ShutDown()
      {
         bool bResult=true;
         long lCount;
         HySString      csKeyName ;
         HySBusiProcedure        csBusiProc ;
         for(lCount = 1 ; lCount <= m_lBusiProcNum ; lCount++) 
         {
            // The index runs from the count minus one down to 0, so with three procedures it
            // visits 2, 1, 0. Every procedure is terminated, and true is returned regardless.
            csKeyName = (HySString)m_csBusiProcKeyList[(int)(m_lBusiProcNum - lCount)] ;
            csBusiProc = (HySBusiProcedure)m_csBusiProcTbl[csKeyName.ToString()] ;
                        
            if (csBusiProc != null)
            {
               csBusiProc.Terminate();
            }
         }
          
         return bResult;
      }
      
   

      /// <summary>
      /// 業務管理サーバーにアプリケーションを登録するとき、呼ばれて登録する。
      /// </summary>
      /// <param name="csUnit"></param>
      public virtual void SetSysUnit(HySSysUnit csUnit)
      {
         // Every unit must be a HySBusiProcedure; the cast throws for any other type.
         LoadBusiProcedure((HySBusiProcedure)csUnit);
      }
      /// <summary>
      /// イベントマネージャをセットする。
      /// </summary>
      /// <param name="csEventMng"></param>
      public void SetEventManager(HySEventMngRoot csEventMng)
      {
         // The cast requires a HySEventManager; any other HySEventMngRoot throws
         // InvalidCastException.
         m_csEventMng = (HySEventManager)csEventMng;
      }
      /// <summary>
      /// イベントコールバック実体
      /// </summary>
      /// <param name="csEvent"></param>
      /// <returns></returns>
      public virtual bool EventCallback(HySSysEvent csEvent)
      {

         bool bResult = false;

         HySKind csKind;
         // The cast assumes every event is a HySEventObject.
         csKind = ((HySEventObject)csEvent).GetToSimKind();
         if (csKind != null)
         {
            HySString      csKeyName ;
            csKeyName = (HySString)csKind.GetString();
            // With duplicate kinds, this finds only the procedure loaded last.
            HySBusiProcedure csBusiProc = (HySBusiProcedure)m_csBusiProcTbl[csKeyName.ToString()];

            if (csBusiProc != null)
            {
               bResult = csBusiProc.EventCallback(csEvent);
            }
            else
            {
               HySLog.LogOut(HySLog.TRIAL_RUN, "HySBusiController::EventCallback", " NoBusiProc[" + csKeyName.ToString() + "])");
            }
         }
         else
         {
            // With no target kind, the event goes to every procedure in reverse load order, and
            // the result is the one returned by the last procedure called, which is the first one
            // loaded.
            for (long lCount=1; lCount <= m_lBusiProcNum; lCount++)
            {
               HySString csKeyName = (HySString)m_csBusiProcKeyList[(int)(m_lBusiProcNum - lCount)];
               HySBusiProcedure csBusiProc = (HySBusiProcedure)m_csBusiProcTbl[csKeyName.ToString()];

               if (csBusiProc != null)
               {                     
                  bResult = csBusiProc.EventCallback(csEvent);
               }
            }
         }
         return bResult;
      }

      /// <summary>
      /// 業務サーバーから直接呼ばれてイベントをぶち込む。 
      /// </summary>
      /// <param name="csEvent"></param>
      public virtual bool PutEvent(HySSysEvent csEvent)
      {
         // The sender is marked as the business-procedure side before the event is queued;
         // m_csEventMng must already be set.
         csEvent.SetFrom(HySSysEvent.OBJID_BUSIPROCEDURE);
         return m_csEventMng.PutEvent(csEvent);
      }

      /// <summary>
      /// プロセスが終了OKなら true 終了を断るなら false を返す。
      /// </summary>
      /// <returns></returns>
      public virtual bool ExitOK()
      {
         bool  bOk = true;
         bool  bExitOK = false;

         HySString      csKeyName ;		
         HySBusiProcedure     csBusiProc;
         long           lCount;
         // Any refusal stops the loop and returns false; if no procedure refuses, the result is
         // true.
         for(lCount = 1 ; lCount <= m_lBusiProcNum ; lCount++) 
         {
            csKeyName = (HySString)m_csBusiProcKeyList[(int)(lCount - 1)] ;
            csBusiProc = (HySBusiProcedure)m_csBusiProcTbl[csKeyName.ToString()] ;
            if (csBusiProc != null)
            {
               bExitOK = csBusiProc.ExitOK();
               if (!bExitOK)
               {
                  bOk = false;
                  break;
               }
            }
         }
         return bOk;
      }

      /// <summary>
      /// 業務コントローラのアドレス番号を返す。
      /// </summary>
      /// <returns>アドレス番号を戻す。</returns>
      public long AddressIDNo()
      {
         return HySSysEvent.OBJID_BUSIPROCEDURE;
      }
   }
}
