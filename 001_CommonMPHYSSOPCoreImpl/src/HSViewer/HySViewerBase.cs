/*
 * Base viewer that registers viewer jobs under the string form of their application kind, then
 * drives them through initialization, an event-polling loop and termination. A Hashtable serves
 * lookups, and a parallel list of keys keeps registration order for the Initialize and Terminate
 * passes. SetController and SetFactoryManager must run first, because Initialize, Run and PutEvent
 * dereference the controller and factory manager without null checks. Run blocks, polling the
 * controller every 300 ms, until Exit sets the exit flag. Incoming events are routed to the job
 * whose key matches the event's target kind.
 */
namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
	
	/// <summary>
	/// VIEWER基底クラス。
	/// </summary>
	public abstract class HySViewerBase : CommonMP.HYSSOP.Interface.HSViewer.HySViewer, CommonMP.HYSSOP.Interface.HSController.HySSysUnit, CommonMP.HYSSOP.Interface.HySRoot
	{
		//メンバー変数＆プライベートメソッド
		
		/// <summary>
		/// コントローラ
		/// </summary>
		protected CommonMP.HYSSOP.CoreImpl.HSController.HySViewerController m_csViewerCtl;
		/// <summary>
		/// FactoryManager
		/// </summary>
		protected CommonMP.HYSSOP.CoreImpl.HSController.HySFactoryManager m_csFactoryManager;
		/// <summary>
		/// 終了フラグ
		/// </summary>
		protected bool m_bExitFlg;
		/// <summary>
		/// 起動中フラグ
		/// </summary>
		protected bool m_bWorkFlg;
		/// <summary>
		/// ViewerJob一覧表
		/// </summary>
		protected System.Collections.Hashtable m_csViewerJobTbl;
		/// <summary>
		/// ViewerJob一覧List
		/// </summary>
		protected System.Collections.IList m_csViewerJobKeyList;
		/// <summary>
		/// ViewerBaseインスタンス生成。
		/// </summary>
		public HySViewerBase()
		{
			// 初期化
			m_csViewerJobTbl = new System.Collections.Hashtable();
			// The table and the list are filled together in AddViewerJob. The list gives a fixed
			// iteration order, which Hashtable enumeration does not guarantee.
			m_csViewerJobKeyList = new System.Collections.ArrayList();
		}
		
		/// <summary>
		/// Controllerをセットする。
		/// </summary>
		/// <param name="csCtl">Viewerコントローラ</param>
		public virtual void SetController(CommonMP.HYSSOP.Interface.HSController.HySControllerRoot csCtl)
		{
			// The cast throws if the controller is not a HySViewerController.
			m_csViewerCtl = (CommonMP.HYSSOP.CoreImpl.HSController.HySViewerController) csCtl;
		}
		
		/// <summary>
		/// FactoryManagerをセットする。
		/// </summary>
		/// <param name="csFactoryManager">HySFactoryManager</param>
		public virtual void SetFactoryManager(CommonMP.HYSSOP.Interface.HSController.HySFactoryMng csFactoryManager)
		{
			m_csFactoryManager = (CommonMP.HYSSOP.CoreImpl.HSController.HySFactoryManager) csFactoryManager;
		}
		/// <summary>
		/// FactoryManagerを取得する。
		/// </summary>
		/// <returns>HySFactoryManager</returns>
		public virtual CommonMP.HYSSOP.CoreImpl.HSController.HySFactoryManager GetFactoryManager()
		{
			return m_csFactoryManager;
		}
		
		
		/// <summary>
		/// ViewerJobを対象Viewerに追加する。
		/// </summary>
		/// <param name="csViewerJob">対象ViewerJob</param>
		public virtual void AddViewerJob(CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob csViewerJob)
		{
			// The job gets its back-reference to this viewer before it is registered.
			csViewerJob.SetViewer(this);
			CommonMP.HYSSOP.CoreImpl.HSData.HySString csSimKindKey = (CommonMP.HYSSOP.CoreImpl.HSData.HySString) csViewerJob.GetSimKind().GetString();
			// Hashtable.Add throws ArgumentException on a duplicate key, so a second job of the
			// same application kind is rejected. That happens before the list is touched, so the
			// two collections stay in step.
			m_csViewerJobTbl.Add(csSimKindKey.ToString(), csViewerJob);
			// The list holds the HySString object itself, while the table is keyed by its
			// ToString. The loops below convert each entry back with ToString.
			m_csViewerJobKeyList.Add(csSimKindKey);
		}
		
		/// <summary>
		/// ViewerJob一覧から該当ViewerJobを検索し返す。見つからなかった場合はnull。
		/// </summary>
		/// <param name="csKey">検索KEY</param>
		/// <returns>該当ViewerJob</returns>
		public virtual CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob GetViewerJob(CommonMP.HYSSOP.Interface.HSData.HySStringRoot csKey)
		{
			CommonMP.HYSSOP.CoreImpl.HSData.HySString csSimKindKey = (CommonMP.HYSSOP.CoreImpl.HSData.HySString) csKey;
			// The Hashtable indexer gives null for a missing key, and 'as' gives null for a
			// non-job value. Either way the caller receives null.
			return m_csViewerJobTbl[csSimKindKey.ToString()] as CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob;
		}
		
		//パブリックメソッド
		/// <summary>
		/// HySSystemControllerBaseを初期化する。
		/// 内部に登録されているHySViewerJobも初期化する。
		/// </summary>
    /// <returns>処理結果(true:成功、false:失敗)</returns>
    public virtual bool Initialize()
		{
			CommonMP.HYSSOP.CoreImpl.HSData.HySString csSimKindKey;
			CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob csViewerJob;
			// Jobs are visited in the order they were added.
			for (long lInx = 0; lInx < m_csViewerJobKeyList.Count; lInx++)
			{
				csSimKindKey = (CommonMP.HYSSOP.CoreImpl.HSData.HySString) m_csViewerJobKeyList[(int) (lInx)];
				csViewerJob = (CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob) m_csViewerJobTbl[csSimKindKey.ToString()];
				if (csViewerJob != null)
				{
					// The factory sets are re-supplied on every Initialize, just before each job's
					// own Initialize.
					csViewerJob.SetScreenFactory(m_csFactoryManager.GetScreenFactorySet());
					csViewerJob.SetViewFormFactory(m_csFactoryManager.GetViewFormFactorySet());
					// Each job's result is not consulted, so this method returns true whatever the
					// jobs report.
					csViewerJob.Initialize();
				}
			}
			
			m_bWorkFlg = true;
			return true;
		}
		
		/// <summary>
		/// HySSystemControllerBaseを終了する。
		/// 内部に登録されているHySViewerJobも終了する。
		/// </summary>
    /// <returns>処理結果(true:成功、false:失敗)</returns>
    public virtual bool Terminate()
		{
			CommonMP.HYSSOP.CoreImpl.HSData.HySString csSimKindKey;
			CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob csViewerJob;
			// Termination walks the same registration order as Initialize.
			for (long lInx = 0; lInx < m_csViewerJobKeyList.Count; lInx++)
			{
				csSimKindKey = (CommonMP.HYSSOP.CoreImpl.HSData.HySString) m_csViewerJobKeyList[(int) (lInx)];
				csViewerJob = (CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob) m_csViewerJobTbl[csSimKindKey.ToString()];
				if (csViewerJob != null)
				{
					csViewerJob.Terminate();
				}
			}
			
			m_bWorkFlg = false;
			return true;
		}
		
		/// <summary>
		/// EVENT処理のループ制御
		/// </summary>
		public virtual void  Run()
		{
			// A run-complete notice addressed to OBJID_BUSIPROCEDURE is posted through the
			// controller before polling begins.
			CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject csEvent = new CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject(CommonMP.HYSSOP.Interface.HSData.HySSysEvent.OBJID_BUSIPROCEDURE, CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject.NOTICE_MAINVIWER_RUN_COMPLETE);
			PutEvent(csEvent);
			while (true)
			{
				// The flag is checked before each poll. An Exit issued during TryWatchEvent
				// therefore ends the loop after that poll and one more 300 ms sleep.
				if (m_bExitFlg)
				{
					break;
				}
				m_csViewerCtl.TryWatchEvent();
				// スリープを追加。そのままだと処理が重いせいか固まる現象が確認されたため
				System.Threading.Thread.Sleep(300); 				
			}
		}
		
		/// <summary>
		/// イベントコールバック
		/// </summary>
		/// <param name="csEvent">HySEvent</param>
    /// <returns>処理結果(true:成功、false:失敗)</returns>
    public virtual bool EventCallback(CommonMP.HYSSOP.Interface.HSData.HySSysEvent csEvent)
		{
			bool bRet = true;
			// イベントオブジェクトより、SIMインスタンスへのメッセージを通知
			CommonMP.HYSSOP.CoreImpl.HSData.HySObjectKind csToSimKind = (CommonMP.HYSSOP.CoreImpl.HSData.HySObjectKind) ((CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject) csEvent).GetToSimKind();
			// The lookup succeeds only when the target kind's ToString equals the string a job was
			// registered under in AddViewerJob.
			CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob csViewerJob = (CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob) m_csViewerJobTbl[csToSimKind.ToString()];
			if (csViewerJob != null)
			{
				bRet = csViewerJob.EventCallback(csEvent);
			}
			// When no job matches, the event is dropped and true is returned.
			return bRet;
		}
		
		/// <summary>
    /// EVENTをSYSTEM EVENTに通知する。
		/// </summary>
		/// <param name="csEvent">EVENT</param>
    /// <returns>処理結果(true：成功、false：失敗)</returns>
    public virtual bool PutEvent(CommonMP.HYSSOP.Interface.HSData.HySSysEvent csEvent)
		{
			return m_csViewerCtl.PutEvent(csEvent);
		}
		
		/// <summary>
		/// 終了制御
		/// 終了に先駆けて確認処理をする必要があるため分けた
		/// </summary>
    /// <returns>終了が可能の場合はTrue</returns>
    public virtual bool ExitOK()
		{
			return true;
		}
		
		/// <summary>
		/// 終了指示
		/// 確認の結果、内部フラグを立てる
		/// </summary>
		public virtual void  Exit()
		{
			// This only sets the flag. Run leaves its loop at its next check, and nothing is
			// terminated here.
			m_bExitFlg = true;
		}
	}
}
