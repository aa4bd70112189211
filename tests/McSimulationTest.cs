/*
 * Runs the reservoir and dam sample project end to end and drives the simulation through its
 * controllers. HySNoticeRecorder sits at the viewer's ID and records every event sent to it.
 * Business builds the business controller as the start does; Command posts an event from the
 * viewer and dispatches it, and WaitFor polls until a notice arrives. ReservoirOnly and
 * OneLongStep rewrite the sample project so that the routing can be checked alone, and so that one
 * long calculation step keeps a run busy while pause, restart, stop and model construction are
 * sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CommonMP.BELVOLOR.CoreImpl.Controller;
using CommonMP.BELVOLOR.CoreImpl.Data.StructInfo;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.Start;
using Xunit;

namespace CommonMP.Tests
{
   /// <summary>Stands at the viewer's address and keeps the notices the business side sends it.</summary>
   class HySNoticeRecorder : HySControllerRoot
   {
      public readonly List<long> m_csNotices = new List<long>();
      public readonly List<HySEventObject> m_csEvents = new List<HySEventObject>();
      /// <summary>
      /// Keeps both the event and its number; WaitFor searches only the numbers.
      /// </summary>
      public bool EventCallback(HySSysEvent csEvent) { m_csEvents.Add((HySEventObject)csEvent); m_csNotices.Add(((HySEventObject)csEvent).GetEventNo()); return true; }
      /// <summary>
      /// Accepts and drops anything put to it.
      /// </summary>
      public bool PutEvent(HySSysEvent csEvent) { return true; }
   }

   public class McSimulationTest
   {
      /// <summary>
      /// A relative path, so it resolves against the working directory, as FileInfo in
      /// WaitForOutput does too.
      /// </summary>
      const string OUT = "ModelSample/SampleOut.dat";


      [Fact]
      public void TheSampleProjectRunsToItsEndThroughReservoirAndDam()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/SampleProject.xml" }));
            Assert.Contains("Simulation complete", csHome.Log);
            List<double[]> csRec = csHome.Records(OUT);
            // The goal time is 21600 s and the step is 600 s, so there are 21600 / 600 = 36 rows.
            Assert.Equal(36, csRec.Count);
            Assert.Equal(new[] { 600.0, 10.0 }, csRec[0]);
            // reservoir step [0,600]: inflow 10 at 0 s and, interpolated towards 50 at 3600 s, at 600 s; k 3600, dt 600,
            // S 36000; the reservoir sends it at 600 s and the dam, reading at its step's start, passes it on at 1200 s
            // (below its flood discharge and rise limit)
            double dS = (10 + (10 + 40 * 600 / 3600.0)) / 2 + 36000 * (1 / 600.0 - 1 / 7200.0);
            dS /= 1 / 600.0 + 1 / 7200.0;
            Assert.Equal(1200.0, csRec[1][0]);
            Assert.Equal(dS / 3600, csRec[1][1], 9);
            // 150 is the dam factory's default flood discharge; the output never exceeds it and
            // reaches it at least once.
            Assert.True(csRec.All(r => r[1] <= 150.0));
            Assert.Equal(150.0, csRec.Max(r => r[1]));
         }
      }

      /// <summary>The sample's inflow file straight into its reservoir and out to the file, with the given steps.</summary>
      static string ReservoirOnly(HySTestHome csHome, string sDeltaTime, string sReservoirStep)
      {
         string sXml = csHome.Read("ModelSample/SampleProject.xml");
         int iDam = sXml.IndexOf("  <Element ID=\"Dam\"");
         // Cuts the Dam element up to the Output element, sends the reservoir's connection
         // straight to Output, and sets the group step. It then replaces the reservoir's TIME_STEP
         // line with the given text; an empty text leaves the factory step.
         sXml = sXml.Remove(iDam, sXml.IndexOf("  <Element ID=\"Output\"") - iDam)
            .Replace("LowerElement=\"Dam\" ReceivePattern=\"TopIn\"", "LowerElement=\"Output\" ReceivePattern=\"ANY\"")
            .Replace("DeltaTime=\"600\"", "DeltaTime=\"" + sDeltaTime + "\"")
            .Replace("<Info Key=\"TIME_STEP\" Value=\"600\" />\n      <Info Key=\"m_k\"", sReservoirStep + "<Info Key=\"m_k\"");
         // Drops the C3 line, so no connection still points at the removed dam.
         csHome.Write("Reservoir.xml", string.Join("\n", sXml.Split('\n').Where(s => !s.Contains("ID=\"C3\""))));
         return "Reservoir.xml";
      }

      [Fact]
      public void TheReservoirRoutesTheInflowItReadsAtItsStepsStartAndEnd()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new[] { ReservoirOnly(csHome, "3600", "<Info Key=\"TIME_STEP\" Value=\"3600\" />") }));
            // S' = ((q1 + q2) / 2 + S (1/dt - 1/2k)) / (1/dt + 1/2k), k = dt = 3600, S 36000, inflow 10, 50, 200, 300, 150, 80, 40
            List<double[]> csRec = csHome.Records(OUT);
            Assert.Equal(new[] { 3600.0, 7200, 10800, 14400, 18000, 21600 }, csRec.Select(r => r[0]));
            // Outflow values rounded to two decimals, one row per 3600 s step.
            Assert.Equal(new[] { 23.33, 91.11, 197.04, 215.68, 148.56, 89.52 }, csRec.Select(r => Math.Round(r[1], 2)));
         }
      }

      [Fact]
      public void AReservoirOnItsDefaultStepHandsOnEveryStep()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // the reservoir's factory step is 10 s: 60 steps a 600 s group step, all of them written
            Assert.Equal(0, HySStart.Main(new[] { ReservoirOnly(csHome, "600", "") }));
            List<double[]> csRec = csHome.Records(OUT);
            // 21600 s in 10 s steps gives 2160 rows, at 10, 20, and so on up to 21600.
            Assert.Equal(Enumerable.Range(1, 2160).Select(i => i * 10.0), csRec.Select(r => r[0]));
         }
      }

      [Fact]
      public void AProjectThatCannotBeBuiltLogsItsChecksAndEndsWithOne()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            string sSample = csHome.Read("ModelSample/SampleProject.xml");
            // Unknown.xml asks the dam library for an unknown kind, Dangling.xml connects to a
            // missing element, and Missing.xml does not exist; each must end with 1 and its logged
            // message.
            csHome.Write("Unknown.xml", sSample.Replace("\"PridaVia.SimpleDamModel\"", "\"PridaVia.NoSuchModel\""));
            csHome.Write("Dangling.xml", sSample.Replace("LowerElement=\"Output\"", "LowerElement=\"Nowhere\""));
            Assert.Equal(1, HySStart.Main(new[] { "Unknown.xml" }));
            Assert.Contains("Cannot Create Cal Model. LibID=PridaVia.SimpleDamModel.Factory ModelKind =PridaVia.NoSuchModel", csHome.Log);
            Assert.Equal(1, HySStart.Main(new[] { "Dangling.xml" }));
            Assert.Contains("Connection to an element that is not there: Nowhere", csHome.Log);
            Assert.Equal(1, HySStart.Main(new[] { "Missing.xml" }));
            Assert.Contains("Project file not found: Missing.xml", csHome.Log);
         }
      }

      /// <summary>The business side as the start builds it, with a recorder at the viewer's address.</summary>
      internal class Business
      {
         public readonly HySEventManager m_csEventMng = new HySEventManager();
         public readonly HySNoticeRecorder m_csViewer = new HySNoticeRecorder();
         public readonly HySBusiController m_csCtl;
         public Business()
         {
            m_csCtl = HySStart.CreateBusiController(HySStart.LoadFactory(), m_csEventMng);
            // Registering the recorder at OBJID_VIEWER makes every answer addressed to the viewer
            // land in its lists.
            m_csEventMng.SetController(HySSysEvent.OBJID_VIEWER, m_csViewer);
         }
         public void Command(long lEventNo, object csData = null, long lSubEventNo = 0)
         {
            // The event goes to the business procedure as if it came from the viewer, so replies
            // come back to the recorder.
            HySEventObject csEvent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, lEventNo);
            csEvent.SetSubEventNo(lSubEventNo);
            csEvent.SetFrom(HySSysEvent.OBJID_VIEWER);
            csEvent.SetToSimKind(McDefine.SIMULATOR_KIND);
            csEvent.SetData(csData);
            m_csCtl.EventCallback(csEvent);
            // Delivers whatever the callback queued; without this, replies would wait for the next
            // dispatch.
            m_csEventMng.DispatchEvent();
         }
         public bool WaitFor(long lNotice, int iTries = 200)
         {
            // Up to iTries passes of 50 ms, about 10 s by default, with events dispatched on each
            // pass.
            for (int i = 0; i < iTries && !m_csViewer.m_csNotices.Contains(lNotice); i++)
            {
               Thread.Sleep(50);
               m_csEventMng.DispatchEvent();
            }
            return m_csViewer.m_csNotices.Contains(lNotice);
         }
      }

      [Fact]
      public void PauseThenRestartGivesTheUninterruptedOutputAndStopEndsTheRunEarly()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/SampleProject.xml" }));
            List<double[]> sWhole = csHome.Records(OUT);

            Business csBusi = new Business();
            csBusi.Command(HySEventObject.CMND_MODEL_CONSTRUCTION, new HySString("ModelSample/SampleProject.xml"));
            Assert.True(csBusi.WaitFor(HySEventObject.NOTICE_OK_MODEL_CONSTRUCTION));
            // The pause comes before the start, so the run must not advance when started.
            csBusi.Command(HySEventObject.CMND_INITIALIZE_SIMULATION);
            csBusi.Command(HySEventObject.CMND_PAUSE_SIMULATION);
            csBusi.Command(HySEventObject.CMND_START_SIMULATION);
            // Ten tries, about half a second, without completion, and no rows written, show that
            // the paused run has not moved.
            Assert.False(csBusi.WaitFor(HySEventObject.NOTICE_COMPLETE_SIMULATION, 10));
            Assert.Empty(csHome.Records(OUT));
            Assert.False(csBusi.m_csCtl.ExitOK());
            csBusi.Command(HySEventObject.CMND_RESTART_SIMULATION);
            Assert.True(csBusi.WaitFor(HySEventObject.NOTICE_COMPLETE_SIMULATION));
            // After restarting, the output equals the uninterrupted run recorded at 580.
            Assert.Equal(sWhole, csHome.Records(OUT));

            csBusi = new Business();
            csBusi.Command(HySEventObject.CMND_MODEL_CONSTRUCTION, new HySString("ModelSample/SampleProject.xml"));
            csBusi.Command(HySEventObject.CMND_INITIALIZE_SIMULATION);
            csBusi.Command(HySEventObject.CMND_PAUSE_SIMULATION);
            csBusi.Command(HySEventObject.CMND_START_SIMULATION);
            csBusi.Command(HySEventObject.CMND_STOP_SIMULATION);
            // Polls for up to about 5 s for the controller to report that it has exited.
            for (int i = 0; i < 100 && !csBusi.m_csCtl.ExitOK(); i++)
            {
               Thread.Sleep(50);
            }
            Assert.True(csBusi.m_csCtl.ExitOK());
            // A stopped run neither reports completion nor writes rows.
            Assert.DoesNotContain(HySEventObject.NOTICE_COMPLETE_SIMULATION, csBusi.m_csViewer.m_csNotices);
            Assert.Empty(csHome.Records(OUT));
         }
      }

      /// <summary>The reservoir on its 10 s step in one group step over 60 hours: a stop is seen only at the step's end.</summary>
      static string OneLongStep(HySTestHome csHome)
      {
         // The group step equals the goal of 216000 s, so the whole run is one step of 21600
         // reservoir steps of 10 s each.
         string sProject = ReservoirOnly(csHome, "216000", "");
         csHome.Write(sProject, csHome.Read(sProject).Replace("GoalTime=\"21600\"", "GoalTime=\"216000\""));
         return sProject;
      }

      /// <summary>Waits until the output grows past its length before the start: the run is inside its step.</summary>
      static void WaitForOutput(long lLength)
      {
         // Polls up to 5000 times at 1 ms and returns even if the length never changes.
         for (int i = 0; i < 5000 && new FileInfo(OUT).Length == lLength; i++)
         {
            Thread.Sleep(1);
         }
      }

      [Fact]
      public void AStopAskedForBeforeTheRunCompletesLeavesTheNextStartToRun()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Business csBusi = new Business();
            csBusi.Command(HySEventObject.CMND_MODEL_CONSTRUCTION, new HySString(OneLongStep(csHome)));
            csBusi.Command(HySEventObject.CMND_INITIALIZE_SIMULATION);
            // Length after initialization, taken before the start, so growth shows that the run is
            // writing.
            long lLength = new FileInfo(OUT).Length;
            csBusi.Command(HySEventObject.CMND_START_SIMULATION);
            WaitForOutput(lLength);
            // queued beside the stop that the completion asks for
            csBusi.Command(HySEventObject.CMND_STOP_SIMULATION);
            Assert.True(csBusi.WaitFor(HySEventObject.NOTICE_COMPLETE_SIMULATION));
            for (int i = 0; i < 100 && !csBusi.m_csCtl.ExitOK(); i++)
            {
               Thread.Sleep(50);
            }
            // Clears old notices so that the next WaitFor sees only the second run's completion.
            csBusi.m_csViewer.m_csNotices.Clear();
            csBusi.Command(HySEventObject.CMND_INITIALIZE_SIMULATION);
            csBusi.Command(HySEventObject.CMND_START_SIMULATION);
            Assert.True(csBusi.WaitFor(HySEventObject.NOTICE_COMPLETE_SIMULATION));
         }
      }

      [Fact]
      public void ModelConstructionWaitsForTheRunningCalculationToEnd()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            string sProject = OneLongStep(csHome);
            // Builds the simulator directly, without the business side, and puts a thread
            // controller over it with a recorder as its controller.
            McModelFactorySet csFactorySet = new McModelFactorySet();
            McStructInfo csStructInfo = new McStructInfo();
            csStructInfo.ReadProject(new HySString(sProject), csFactorySet);
            HySSimThreadController csCtl = new HySSimThreadController(new McSimulator(new HySID(sProject), csFactorySet, csStructInfo));
            csCtl.SetController(new HySNoticeRecorder());
            Assert.True(csCtl.EventCallback(new HySEventObject(HySSysEvent.OBJID_SIMULATOR, HySEventObject.CMND_MODEL_CONSTRUCTION)));
            csCtl.EventCallback(new HySEventObject(HySSysEvent.OBJID_SIMULATOR, HySEventObject.CMND_INITIALIZE_SIMULATION));
            long lLength = new FileInfo(OUT).Length;
            csCtl.EventCallback(new HySEventObject(HySSysEvent.OBJID_SIMULATOR, HySEventObject.CMND_START_SIMULATION));
            WaitForOutput(lLength);
            // A second construction sent while the long step is running must succeed, and
            // afterwards the controller reports that it has exited.
            Assert.True(csCtl.EventCallback(new HySEventObject(HySSysEvent.OBJID_SIMULATOR, HySEventObject.CMND_MODEL_CONSTRUCTION)));
            Assert.True(csCtl.ExitOK());
         }
      }
   }
}
