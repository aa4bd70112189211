/*
 * Tests the display side. Stored and external series are converted into graph data. The Excel
 * screen writes its series file, relay screens pass a fixed set of commands to their forms, and
 * the GIS screen hands over its figure and posts selections. HySTestForm acts as form, view and
 * viewer at once and records what it is told, so screens run without a real window. Outflow and
 * Values read the sample run's stored dam outflow back as plain numbers. Tests that need stored
 * data first run the sample project through HySStart.Main inside a HySTestHome.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSBusiProc;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSDBA;
using CommonMP.HYSSOP.CoreImpl.HSGIS;
using CommonMP.HYSSOP.CoreImpl.HSViewer;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSViewer;
using CommonMP.Start;
using Xunit;

namespace CommonMP.Tests
{
   /// <summary>A form, view and viewer handed to the screens, keeping what they are told.</summary>
   class HySTestForm : HySViewFormBaseIF, HySHQFormIF, HySHydroHyetoFormIF, HySGISMapFigureView, HySViewer
   {
      /// <summary>
      /// The calls are recorded by name in arrival order. Events appear as "Event" plus their
      /// number, so the screen test compares plain string lists.
      /// </summary>
      public readonly List<string> m_csCalls = new List<string>();
      public readonly List<HySEventObject> m_csPut = new List<HySEventObject>();
      /// <summary>
      /// Holds the last figure passed to SetDispFigureData, so the GIS test can check that the same
      /// object arrived.
      /// </summary>
      public HySGeoMapFigureData m_csFigure;
      public void SetScreen(HySRoot csScreen) { m_csCalls.Add("SetScreen"); }
      public void Initialize() { m_csCalls.Add("Initialize"); }
      public void Terminate() { m_csCalls.Add("Terminate"); }
      public void Show() { m_csCalls.Add("Show"); }
      public void Hide() { m_csCalls.Add("Hide"); }
      public void Renew() { m_csCalls.Add("Renew"); }
      public void Close() { m_csCalls.Add("Close"); }
      public void InitiateScreen() { m_csCalls.Add("InitiateScreen"); }
      public bool EventCallback(HySSysEvent csEvent) { m_csCalls.Add("Event" + ((HySEventObject)csEvent).GetEventNo()); return true; }
      public void SetDispFigureData(HySGeoMapFigureData csFigureData) { m_csFigure = csFigureData; }
      public void Exit() { }
      /// <summary>
      /// Keeps each event the screens put, for later checks, and reports success.
      /// </summary>
      public bool PutEvent(HySSysEvent csEvent) { m_csPut.Add((HySEventObject)csEvent); return true; }
   }

   public class HySDisplayTest
   {
      /// <summary>
      /// Only fills the ref parameter of GetKeyInfo; its value is never read.
      /// </summary>
      static long l;

      /// <summary>The dam outflow series of the sample's result database, first registration first.</summary>
      static List<HySStockData> Outflow()
      {
         HySQueryCtlData csQuery = new HySQueryCtlData();
         // Water-flow data kind selects the outflow records of the sample run.
         csQuery.SetQueryEntryData(new HySQueryEntryData(HySQueryFieldNames.DATA_KIND, HySQueryCompareMode.EQUALS, HySDataKindDefine.QUANTITY_OF_WATER_FLOW));
         HySStockDataList csList;
         Assert.True(new HySCalResultDataDBA().SearchList(csQuery, out csList));
         // Sorted by sequence number, so index 0 is the first registration and index 1 the second.
         return Enumerable.Range(0, (int)csList.GetCount()).Select(i => (HySStockData)csList.GetData(i))
            .OrderBy(s => ((HySLong)s.GetKeyInfo(ref l)[HySCalResultDataQueryFieldNames.CALC_RESULT_SEQNO]).m_lValue).ToList();
      }

      static double[] Values(HySTimeSeriesBase csSeries)
      {
         // Takes the first value of cell 0 at each step, one number per stored time.
         return Enumerable.Range(0, (int)csSeries.GetCount()).Select(i => ((HySCellArray)csSeries.GetData(i)).GetCell(0).m_dData[0]).ToArray();
      }

      [Fact]
      public void StoredAndExternalSeriesBecomeGraphData()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/DBSample.xml" }));
            HySStockData csStock = Outflow()[0];
            double[] dStored = Values((HySTimeSeriesBase)csStock.GetData());
            HySDispCell1DataDevelopment csConv = new HySDispCell1DataDevelopment();

            // The line graph must carry the stored values unchanged.
            HySGraphLineTimeSeries csLine = (HySGraphLineTimeSeries)csConv.CellDataConversion(HySDefine.DISP_FORM_LINE_GRAPH, csStock, null).GetData(0);
            Assert.Equal(dStored, Enumerable.Range(0, (int)csLine.GetCount()).Select(i => csLine.GetData(i)));
            Assert.Equal(0.0, csLine.GetTime(0).TotalSec());   // the outflow sent at the start
            HySHydroHyetoData csHydro = (HySHydroHyetoData)csConv.CellDataConversion(HySDefine.DISP_FORM_HYDRO_HYETO_GRAPH, csStock, null).GetData(0);
            // The hydro-hyeto data keeps its line graph under the stock's ID.
            HySGraphLineTimeSeries csHydroLine = (HySGraphLineTimeSeries)csHydro.GetTimeSeriesGraph(csStock.GetID());
            Assert.Equal(dStored, Enumerable.Range(0, (int)csHydroLine.GetCount()).Select(i => csHydroLine.GetData(i)));
            HySRiverbedSerialData csRiverbed = (HySRiverbedSerialData)csConv.CellDataConversion(HySDefine.DISP_FORM_RIVERBED_SHAPE, csStock, null).GetData(0);
            // The riverbed form gives one kilo series per time step, and each step's value sits at
            // index 0.
            Assert.Equal(dStored, Enumerable.Range(0, (int)csRiverbed.GetTimeSerialKiloCount()).Select(i => csRiverbed.GetTimeSerialKilo(i).GetData(0)));

            // An external stock refers to a CSV file through its save name instead of holding
            // data.
            HySStockData csExternal = new HySStockData(HySDefine.COMMON_DISP_BUSIPROCEDURE, new HySID("External"));
            csExternal.SetDataKind(HySDispDefine.STOCKDATA_KIND_EXTERNAL);
            // The line starting with "#" is skipped. Columns a and b give two graph lines, and the
            // 01:00 and 02:00 rows become 3600 and 7200 s.
            csHome.Write("Line.csv", "# two series\nTime,a,b\n1970/01/01 01:00:00,1.5,10\n1970/01/01 02:00:00,2.5,20\n");
            csExternal.SetSaveName(new HySString(Path.Combine(csHome.m_sHome, "Line.csv")));
            HySDataLinkedList csLines = csConv.CellDataConversion(HySDefine.DISP_FORM_LINE_GRAPH, csExternal, null);
            Assert.Equal(2, csLines.GetCount());
            HySGraphLineTimeSeries csB = (HySGraphLineTimeSeries)csLines.GetData(1);
            Assert.Equal(new[] { 3600.0, 7200 }, new[] { csB.GetTime(0).TotalSec(), csB.GetTime(1).TotalSec() });
            Assert.Equal(new[] { 10.0, 20 }, new[] { csB.GetData(0), csB.GetData(1) });
            // For the HQ form, the first column is the water level and the second the discharge.
            csHome.Write("HQ.csv", "Value,Q\n1.5,10\n2.35,20\n");
            csExternal.SetSaveName(new HySString(Path.Combine(csHome.m_sHome, "HQ.csv")));
            HySHQData csHQ = (HySHQData)csConv.CellDataConversion(HySDefine.DISP_FORM_HQ_GRAPH, csExternal, null).GetData(0);
            HySGraphHQ csGraph = csHQ.GetHQGraph(csHQ.GetHQGraphIDList()[0]);
            Assert.Equal(new[] { 1.5, 2.35 }, new[] { csGraph.GetWaterLevel(0), csGraph.GetWaterLevel(1) });
            Assert.Equal(new[] { 10.0, 20 }, new[] { csGraph.GetDischarge(0), csGraph.GetDischarge(1) });
         }
      }

      [Fact]
      public void TheExcelScreenWritesItsSeriesAndEndsQuietlyWhereExcelWouldStart()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/DBSample.xml" }));
            List<HySStockData> csStocks = Outflow();
            McSimulationTest.Business csBusi = new McSimulationTest.Business();
            HySDataContainer csContainer = new HySDataContainer();
            // Selects the first two outflow stocks for display.
            csContainer.SetData(HySDispDefine.DISPCTL_INFO_KEYS, new HySDispBusiProcedureCtlInfo(new[] { csStocks[0].GetID(), csStocks[1].GetID() }, 0));
            HySEventObject csShow = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE, HySEventObject.CMND_DISP_SCREEN, csContainer);
            csShow.SetFrom(HySSysEvent.OBJID_VIEWER);
            // The command comes from the viewer and is addressed to the common display business
            // procedure.
            csShow.SetToSimKind(HySDefine.COMMON_DISP_BUSIPROCEDURE);
            Assert.True(csBusi.m_csCtl.EventCallback(csShow));
            // Waits until the business side has handled CMND_DISPLY_COMMON.
            Assert.True(csBusi.WaitFor(HySEventObject.CMND_DISPLY_COMMON));
            // Exactly one event reached the viewer, and it is taken as the screen update.
            HySEventObject csUpdate = csBusi.m_csViewer.m_csEvents.Single();
            Assert.Equal(HySDispDefine.NOTICE_SCREEN_UPDATE, csUpdate.GetSubEventNo());

            HySTestForm csViewer = new HySTestForm();
            HySMSExcelScreen csScreen = new HySMSExcelScreen();
            csScreen.SetViewer(csViewer, new HySID("Excel1"));
            csScreen.EventCallback(csShow);
            // The screen receives the show command first and the update after it, in the order the
            // business side produced them.
            csScreen.EventCallback(csUpdate);
            // one series per workbook: the file holds the last selected series, ordered by time
            string[] sLines = File.ReadAllLines(Path.Combine(csHome.m_sHome, "Temp", "TimeSreisTmp.csv"));
            Assert.Equal("Time,Data1", sLines[0]);
            // The file holds the second stock's values, the last one selected.
            Assert.Equal(Values((HySTimeSeriesBase)csStocks[1].GetData()), sLines.Skip(1).Select(s => double.Parse(s.Split(',')[1])));
            // The only event the screen puts back is CMND_CLOSE_SCREEN.
            Assert.Equal(HySEventObject.CMND_CLOSE_SCREEN, csViewer.m_csPut.Single().GetEventNo());
         }
      }

      [Fact]
      public void RelayScreensPassTheirCommandsToTheirFormAndNoOthers()
      {
         // These four commands must reach the form. CMND_CLOSE_SCREEN and NOTICE_GIS_OK are sent
         // as well but must not appear.
         long[] lPassed = { HySEventObject.CMND_DISPLY_COMMON, HySEventObject.CMND_DISP_SCREEN, HySEventObject.NOTICE_DISPLY_OK, HySEventObject.NOTICE_DISPLY_NG };
         foreach (HySScreenBase csScreen in new HySScreenBase[] { new HySLineGraphScreen(), new HySHQScreen(), new HySHydroHyetoScreen(), new HySGraphCustomizScreen() })
         {
            HySTestForm csForm = new HySTestForm();
            csScreen.SetViewForm(csForm);
            csScreen.Initialize();
            csScreen.ShowScreen();
            csScreen.HideScreen();
            csScreen.RenewScreen();
            csScreen.InitiateScreen();
            foreach (long lNo in lPassed.Concat(new[] { HySEventObject.CMND_CLOSE_SCREEN, HySEventObject.NOTICE_GIS_OK }))
            {
               csScreen.EventCallback(new HySEventObject(HySSysEvent.OBJID_VIEWER, lNo));
            }
            // SetDispEventData reaches the form as one more CMND_DISPLY_COMMON event, except for
            // HySGraphCustomizScreen.
            csScreen.SetDispEventData(new HySEventObject(HySSysEvent.OBJID_VIEWER, HySEventObject.CMND_DISPLY_COMMON));
            csScreen.CloseScreen();
            csScreen.Terminate();
            List<string> csExpected = new List<string> { "SetScreen", "Initialize", "Show", "Hide", "Renew", "InitiateScreen" };
            csExpected.AddRange(lPassed.Select(l => "Event" + l));
            if (!(csScreen is HySGraphCustomizScreen))
            {
               csExpected.Add("Event" + HySEventObject.CMND_DISPLY_COMMON);
            }
            csExpected.AddRange(new[] { "Close", "Terminate" });
            // The form must see exactly this sequence: the lifecycle calls, the passed events, and
            // then Close and Terminate.
            Assert.Equal(csExpected, csForm.m_csCalls);
         }
      }

      [Fact]
      public void TheGisScreenHandsItsFigureToItsViewAndPostsTheSelection()
      {
         HySTestForm csView = new HySTestForm();
         HySGISMapFigureScreen csScreen = new HySGISMapFigureScreen();
         csScreen.SetViewForm(csView);
         // The same object serves as the view form and as the viewer, so figure and posted events
         // land in one place.
         csScreen.SetViewer(csView, new HySID("Gis1"));
         HySGeoMapFigureData csFigure = new HySGeoMapFigureData();
         HySEventObject csEvent = new HySEventObject(HySSysEvent.OBJID_VIEWER, HySEventObject.CMND_DISP_SCREEN);
         csEvent.SetSubData(csFigure);
         csScreen.SetDispEventData(csEvent);
         // The figure from the sub data of CMND_DISP_SCREEN reaches the view as the same object.
         Assert.Same(csFigure, csView.m_csFigure);

         HySDataLinkedList csIDs = new HySDataLinkedList();
         csIDs.AddLast(new HySID("P1"));
         csIDs.AddLast(new HySID("P2"));
         csScreen.NoticeObjectSelect(true, csIDs);
         csScreen.NoticeObjectSelect(false, csIDs);
         // A selection posts OBJECT_SELECT_ON and a deselection OBJECT_SELECT_OFF, in that order.
         Assert.Equal(new[] { HySGISDefine.OBJECT_SELECT_ON, HySGISDefine.OBJECT_SELECT_OFF }, csView.m_csPut.Select(e => e.GetSubEventNo()));
         HySEventObject csNotice = csView.m_csPut[0];
         Assert.Equal(HySEventObject.NOTICE_GIS_OK, csNotice.GetEventNo());
         Assert.Equal(HySSysEvent.OBJID_BUSIPROCEDURE, csNotice.GetTo());
         // The notice goes to the business procedure as NOTICE_GIS_OK and carries the ID list as
         // its sub data.
         Assert.Equal(new HySID("P2"), ((HySDataLinkedList)csNotice.GetSubData()).GetData(1));
      }
   }
}
