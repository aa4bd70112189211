using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.CoreImpl.HSController.DIContainer;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.Start
{
   /// <summary>
   /// プログラムの起動：ファクトリとモデルライブラリを読み込み、業務コントローラとビューアを起動して終了させる。
   /// ホームディレクトリ（conf\ と全アセンブリを置くフォルダ）をカレントにして起動する。
   /// </summary>
   public class HySStart
   {
      /// <summary>
      /// メイン
      /// </summary>
      /// <returns>終了コード</returns>
      public static int Main(string[] args)
      {
         HySFactoryManager csFactoryMng = LoadFactory();
         HySEventManager csEventMng = new HySEventManager();
         HySBusiController csBusiCtl = CreateBusiController(csFactoryMng, csEventMng);
         // conf\McModelLibrary.cfg のモデルライブラリを読み込み、モデルを一覧する
         new McModelFactorySet();

         HySStartViewer csViewer = new HySStartViewer();
         new HySViewerController(csViewer, csEventMng);
         csViewer.SetFactoryManager(csFactoryMng);
         csViewer.AddViewerJob(new HySStartViewerJob());
         csViewer.Initialize();
         // 実行するものがないので、起動を通知してすぐに終わる
         csViewer.Exit();
         csViewer.Run();
         csViewer.Terminate();

         if (!csBusiCtl.ExitOK())
         {
            HySLog.LogOut(HySLog.ONLINE, "HySStart::Main", "exit refused");
            return 1;
         }
         csBusiCtl.ShutDown();
         return 0;
      }
      /// <summary>
      /// 設定 HYSSYSTEMDICON のファクトリ構成ファイルに並ぶファクトリを読み込む
      /// </summary>
      public static HySFactoryManager LoadFactory()
      {
         HySFactoryManager csFactoryMng = new HySFactoryManager();
         HySConfigDataManager csConfigMng = new HySSystemDIContainer().GetConfigDataManager(csFactoryMng);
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
         csEventMng.SetController(HySSysEvent.OBJID_BUSIPROCEDURE, csBusiCtl);
         csBusiCtl.Initialize();
         csBusiCtl.WakeUp();
         return csBusiCtl;
      }
   }
}
