/*
 * Runs one program start from the command line. It checks the optional project path, loads the
 * configured factories, and starts the business controller and the viewer on one shared event
 * manager. It then runs the viewer loop until the viewer job ends it. The exit code comes from the
 * job, and Main returns it only after the controller has agreed to exit and has been shut down. A
 * refused exit or a missing project file returns 1 instead.
 */
using System.IO;
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.CoreImpl.HSController.DIContainer;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.Start
{
   /// <summary>
   /// プログラムの起動：ファクトリを読み込み、業務コントローラとビューアを起動し、
   /// プロジェクトファイルが指定されればそのシミュレーションを最後まで実行して終了する。
   /// ホームディレクトリ（conf\ と全アセンブリを置くフォルダ）をカレントにして起動する。
   /// </summary>
   public class HySStart
   {
      /// <summary>
      /// メイン
      /// </summary>
      /// <param name="args">[0] プロジェクトファイル（省略可）</param>
      /// <returns>終了コード（0:正常）</returns>
      public static int Main(string[] args)
      {
         // With no argument, the project stays null. The job then ends the viewer loop at once and
         // the run exits with 0.
         string sProject = args.Length > 0 ? args[0] : null;
         // A missing file returns 1 before any factory, controller or viewer is created, so
         // nothing needs shutting down.
         if (sProject != null && !File.Exists(sProject))
         {
            HySLog.LogOut(HySLog.ONLINE, "HySStart::Main", "Project file not found: " + sProject);
            return 1;
         }
         // Factories come first because both the business controller and the viewer are handed
         // this same manager.
         HySFactoryManager csFactoryMng = LoadFactory();
         HySEventManager csEventMng = new HySEventManager();
         HySBusiController csBusiCtl = CreateBusiController(csFactoryMng, csEventMng);

         HySStartViewer csViewer = new HySStartViewer();
         // The returned object is not kept. It is built from the viewer and the shared event
         // manager, the same manager the business controller is registered with.
         new HySViewerController(csViewer, csEventMng);
         csViewer.SetFactoryManager(csFactoryMng);
         // The job is kept in a local so its exit code can be read after the loop has ended.
         HySStartViewerJob csJob = new HySStartViewerJob(sProject);
         csViewer.AddViewerJob(csJob);
         csViewer.Initialize();
         // Run is the main loop. It returns only after the job calls Exit, on completion, failure
         // or an absent project.
         csViewer.Run();
         csViewer.Terminate();

         // A refused exit returns 1 without ShutDown, even when the job itself reported success.
         if (!csBusiCtl.ExitOK())
         {
            HySLog.LogOut(HySLog.ONLINE, "HySStart::Main", "exit refused");
            return 1;
         }
         csBusiCtl.ShutDown();
         return csJob.GetExitCode();
      }
      /// <summary>
      /// 設定 HYSSYSTEMDICON のファクトリ構成ファイルに並ぶファクトリを読み込む
      /// </summary>
      public static HySFactoryManager LoadFactory()
      {
         HySFactoryManager csFactoryMng = new HySFactoryManager();
         // The configuration manager is tied to csFactoryMng, so the factories created below are
         // collected into the manager this method returns.
         HySConfigDataManager csConfigMng = new HySSystemDIContainer().GetConfigDataManager(csFactoryMng);
         // The configuration must be loaded before CreateFactoryClassAll, since the list of
         // factories to create comes from it.
         csConfigMng.ConfigDataLoad();
         csConfigMng.CreateFactoryClassAll();
         return csFactoryMng;
      }
      /// <summary>
      /// 読み込んだファクトリの業務プロシージャを持つ業務コントローラを起動する
      /// </summary>
      public static HySBusiController CreateBusiController(HySFactoryManager csFactoryMng, HySEventManager csEventMng)
      {
         HySBusiController csBusiCtl = new HySBusiController();
         csBusiCtl.SetFactoryManager(csFactoryMng);
         csBusiCtl.SetEventManager(csEventMng);
         // Registration under the business procedure ID happens before Initialize and WakeUp, so
         // events addressed to OBJID_BUSIPROCEDURE find this controller.
         csEventMng.SetController(HySSysEvent.OBJID_BUSIPROCEDURE, csBusiCtl);
         csBusiCtl.Initialize();
         csBusiCtl.WakeUp();
         return csBusiCtl;
      }
   }
}
