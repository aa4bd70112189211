using System.Collections.Generic;
using System.Linq;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSBusiProc;
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSBusiProc;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.Start;
using Xunit;

namespace CommonMP.Tests
{
   /// <summary>A business-procedure plug-in, loaded from this test assembly by the factory config.</summary>
   public class HySTestProcFactory : HySFactoryMono, HySBusiProcFactory
   {
      /// <summary>
      /// Events whose target kind is this one are routed to the procedure this factory makes.
      /// </summary>
      public static readonly HySObjectKind KIND = new HySObjectKind("TEST_PROC");
      /// <summary>
      /// Static so the test can reach the procedure the controller created. It is overwritten by
      /// each CreateBusiProcedure call.
      /// </summary>
      public static HySTestProcedure m_csLast;
      public HySKind GetSimKind() { return KIND; }
      public HySBusiProcedure CreateBusiProcedure() { return m_csLast = new HySTestProcedure(); }
   }

   public class HySTestProcedure : HySSysBusiProcedure
   {
      public readonly List<long> m_csEvents = new List<long>();
      public bool m_bRefuseExit;
      public HySTestProcedure() : base(null) { }
      public override bool EventCallback(HySSysEvent csEvent)
      {
         m_csEvents.Add(((HySEventObject)csEvent).GetEventNo());
         return true;
      }
      /// <summary>
      /// Refuses exit only while m_bRefuseExit is set.
      /// </summary>
      public override bool ExitOK() { return !m_bRefuseExit; }
   }

   public class HySStartTest
   {
      const string DISP = "package=\"CommonMP.HYSSOP.CoreImpl.HSBusiProc\" class=\"HySDispBusiProcedureFactory\" dll=\"CommonMPHYSSOPCoreImpl.dll\"";
      const string TEST = "package=\"CommonMP.Tests\" class=\"HySTestProcFactory\" dll=\"CommonMP.Tests.dll\"";

      static void XmlConfig(HySTestHome csHome)
      {
         csHome.Write(@"conf/HySEnvInf.cfg", "HYSSYSTEMDICON=Test.xml\nDICON_FILETYPE=xml\n");
         // Of these entries, only the display factory and the test factory are loaded. The entry
         // without a class is dropped, and the one naming Missing.dll is logged. The last entry
         // has no kind attribute and is still loaded.
         csHome.Write(@"conf/Test.xml", "<dicon>\n<!-- comment -->\n<c kind=\"BUSIPROC\" " + DISP + "/>\n"
            + "<c kind=\"BUSIPROC\" package=\"P\" dll=\"CommonMP.Tests.dll\"/>\n"
            + "<c kind=\"BUSIPROC\" package=\"P\" class=\"F\" dll=\"Missing.dll\"/>\n"
            + "<c " + TEST + "/>\n</dicon>\n");
      }

      [Fact]
      public void StartLoadsTheShippedFactoriesAndModelLibrariesAndEndsWithZero()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new string[0]));
            Assert.Contains("CreateInstance(CommonMP.HYSSOP.CoreImpl.HSBusiProc.HySDispBusiProcedureFactory)", csHome.Log);
            // Nine models are listed from the shipped model libraries, the same count
            // McModelFactorySetTest expects.
            Assert.Equal(9, csHome.Log.Split('\n').Count(s => s.Contains("McModelFactorySet Model PridaVia.")));
         }
      }

      [Fact]
      public void XmlConfigSkipsCommentsDropsIncompleteEntriesAndLogsAMissingDll()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            XmlConfig(csHome);
            HySFactoryManager csMng = HySStart.LoadFactory();
            // Factories are numbered in file order, counting only the entries that loaded.
            Assert.Equal(2, csMng.GetFactoryNum());
            Assert.IsType<HySDispBusiProcedureFactory>(csMng.GetFactory(0));
            Assert.IsType<HySTestProcFactory>(csMng.GetFactory(1));
            Assert.Equal(HySDefine.FACTORY_ID_DISP_BUSIPROCEDURE, csMng.GetFactory(0).GetFactoryID());
            // A plug-in factory's ID is its package name followed directly by its class name.
            Assert.Equal(new HySID("CommonMP.TestsHySTestProcFactory"), csMng.GetFactory(1).GetFactoryID());
            Assert.Contains("Cannot be found Missing.dll", csHome.Log);
         }
      }

      [Fact]
      public void CsvConfigSkipsCommentsAndBlankLinesAndKeepsIncompleteEntries()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            csHome.Write(@"conf/HySEnvInf.cfg", "HYSSYSTEMDICON=Test.csv\nDICON_FILETYPE=csv\n");
            // The three-field entry is kept and then fails with an empty DLL name. The blank line
            // and the '#' line are skipped.
            csHome.Write(@"conf/Test.csv", "#kind,package,class,dll\n"
               + "BUSIPROC,CommonMP.HYSSOP.CoreImpl.HSBusiProc,HySDispBusiProcedureFactory,CommonMPHYSSOPCoreImpl.dll\n"
               + "BUSIPROC,CommonMP.Tests,Missing\n"
               + "BUSIPROC,P,F,Missing.dll\n"
               + "\n"
               + "BUSIPROC,CommonMP.Tests,HySTestProcFactory,CommonMP.Tests.dll\n");
            HySFactoryManager csMng = HySStart.LoadFactory();
            Assert.Equal(2, csMng.GetFactoryNum());
            Assert.IsType<HySDispBusiProcedureFactory>(csMng.GetFactory(0));
            Assert.IsType<HySTestProcFactory>(csMng.GetFactory(1));
            Assert.Contains("Cannot be found Missing.dll", csHome.Log);
            // Carriage returns are removed so the check holds with either line ending.
            Assert.Contains("Cannot be found \n", csHome.Log.Replace("\r", ""));
         }
      }

      [Fact]
      public void BusiControllerRoutesByKindBroadcastsWithoutOneAndAsksEveryProcedureBeforeExit()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            XmlConfig(csHome);
            // Building the controller creates one procedure per factory, which leaves m_csLast
            // holding the test procedure.
            HySBusiController csCtl = HySStart.CreateBusiController(HySStart.LoadFactory(), new HySEventManager());
            HySTestProcedure csProc = HySTestProcFactory.m_csLast;
            Assert.True(csProc.ExitOK());

            HySEventObject csEvent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, 7);
            csEvent.SetToSimKind(HySTestProcFactory.KIND);
            Assert.True(csCtl.EventCallback(csEvent));
            csEvent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, 8);
            csEvent.SetToSimKind(HySDefine.COMMON_DISP_BUSIPROCEDURE);
            csCtl.EventCallback(csEvent);
            csEvent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, 9);
            csEvent.SetToSimKind(new HySObjectKind("NO_SUCH_KIND"));
            // An unknown kind is refused with false and logged.
            Assert.False(csCtl.EventCallback(csEvent));
            csCtl.EventCallback(new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, 10));
            // Event 7 names the test kind and event 10 names no kind, so it goes to every
            // procedure. Event 8 goes only to the display procedure.
            Assert.Equal(new List<long> { 7, 10 }, csProc.m_csEvents);
            Assert.Contains("NoBusiProc[NO_SUCH_KIND]", csHome.Log);

            Assert.True(csCtl.ExitOK());
            csProc.m_bRefuseExit = true;
            // The controller allows exit only if every procedure does.
            Assert.False(csCtl.ExitOK());
         }
      }

      [Fact]
      public void ViewerJobAllowsExitWhenAskedAfterInitializeAndBeforeTerminate()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            HySStartViewer csViewer = new HySStartViewer();
            new HySViewerController(csViewer, new HySEventManager());
            csViewer.SetFactoryManager(HySStart.LoadFactory());
            HySStartViewerJob csJob = new HySStartViewerJob(null);
            csViewer.AddViewerJob(csJob);
            csViewer.Initialize();
            // The job must be added before Initialize.
            Assert.True(csJob.ExitOK());
         }
      }
   }
}
