/*
 * Drives one simulation run from the viewer side as a chain of commands and notices. Initialize
 * asks for model construction. The construction-OK notice sends initialize, start and a first
 * progress request. Each progress notice is logged and answered with the next request, and
 * completion or failure ends the viewer loop. All commands go to the business procedure, addressed
 * to the BELVOLOR simulator kind, through the viewer's event queue. The exit code stays 0 unless a
 * construction-NG or abend notice arrives, and any other notice is accepted and ignored.
 */
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.CoreImpl.HSViewer;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.Start
{
   /// <summary>
   /// 起動プログラムのビューアジョブ（BELVOLOR シミュレータの種別で登録される）：
   /// プロジェクトのモデル構築、初期化、計算開始を指示し、進捗と完了の通知をログに出して、
   /// 完了・失敗でビューアを終える。プロジェクトが無ければすぐに終える。
   /// </summary>
   public class HySStartViewerJob : HySSystemViewerJobBase
   {
      /// <summary>プロジェクトファイル</summary>
      protected string m_sProject;
      /// <summary>終了コード</summary>
      protected int m_iExitCode;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="sProject">プロジェクトファイル（null 可）</param>
      public HySStartViewerJob(string sProject)
      {
         m_sProject = sProject;
         // The job's simulator kind is set to the same kind that PutCommand addresses its commands
         // to.
         m_csSimKindID = McDefine.SIMULATOR_KIND;
      }
      /// <summary>終了コード（0:正常）を取得する</summary>
      public int GetExitCode()
      {
         // Main reads this after the viewer loop has ended. It is 0 unless a failure notice set it
         // to 1.
         return m_iExitCode;
      }
      /// <summary>初期化（プロジェクトのモデル構築を指示する）</summary>
      public override bool Initialize()
      {
         // Base initialization runs before any command is put or Exit is called.
         base.Initialize();
         if (m_sProject == null)
         {
            // Without a project nothing is sent and the loop ends with exit code 0.
            m_csViewer.Exit();
         }
         else
         {
            // The project path is passed as a HySString in the event data.
            PutCommand(HySEventObject.CMND_MODEL_CONSTRUCTION, new HySString(m_sProject));
         }
         return true;
      }
      /// <summary>シミュレーションへ指示を送る</summary>
      protected void PutCommand(long lEventNo, object csData)
      {
         // Every command goes to the business procedure, and SetToSimKind selects the BELVOLOR
         // simulator there.
         HySEventObject csEvent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, lEventNo);
         csEvent.SetToSimKind(McDefine.SIMULATOR_KIND);
         csEvent.SetData(csData);
         m_csViewer.PutEvent(csEvent);
      }
      /// <summary>シミュレーションからの通知</summary>
      public override bool EventCallback(HySSysEvent csEvent)
      {
         // The cast assumes each event delivered to this job is a HySEventObject. Any other type
         // throws an InvalidCastException.
         HySEventObject csEventObj = (HySEventObject)csEvent;
         long lEventNo = csEventObj.GetEventNo();
         if (lEventNo == HySEventObject.NOTICE_OK_MODEL_CONSTRUCTION)
         {
            HySLog.LogOut(HySLog.ONLINE, "HySStartViewerJob", "Model construction OK " + csEventObj.GetSubData());
            // Order matters: the simulation is initialized before it is started, and the first
            // progress request follows the start.
            PutCommand(HySEventObject.CMND_INITIALIZE_SIMULATION, null);
            PutCommand(HySEventObject.CMND_START_SIMULATION, null);
            PutCommand(HySEventObject.CMND_REPORT_SIMU_PROGRESS, null);
         }
         else if (lEventNo == HySEventObject.NOTICE_REPORT_SIMU_PROGRESS)
         {
            // The sub event number is logged as the percentage, and the data must be a HySTime,
            // otherwise the cast throws.
            HySLog.LogOut(HySLog.ONLINE, "HySStartViewerJob", "Progress " + csEventObj.GetSubEventNo() + "% t=" + ((HySTime)csEventObj.GetData()).TotalSec());
            // Each progress notice is answered with one new request, so progress keeps being
            // reported until the completion notice.
            PutCommand(HySEventObject.CMND_REPORT_SIMU_PROGRESS, null);
         }
         else if (lEventNo == HySEventObject.NOTICE_COMPLETE_SIMULATION)
         {
            HySLog.LogOut(HySLog.ONLINE, "HySStartViewerJob", "Simulation complete " + csEventObj.GetSubData());
            // A normal completion leaves the exit code at 0.
            m_csViewer.Exit();
         }
         else if (lEventNo == HySEventObject.NOTICE_NG_MODEL_CONSTRUCTION || lEventNo == HySEventObject.NOTICE_SIMULATION_ABEND)
         {
            HySLog.LogOut(HySLog.ONLINE, "HySStartViewerJob", (lEventNo == HySEventObject.NOTICE_SIMULATION_ABEND ? "Simulation abend " : "Model construction NG\n") + csEventObj.GetSubData());
            // The code is set before Exit so that Main, which reads it after Run returns, sees 1.
            m_iExitCode = 1;
            m_csViewer.Exit();
         }
         // The method returns true for every event, including the ones that are not handled.
         return true;
      }
   }
}
