/*
 * Tests time-series transfer objects made by a shared factory, from single-cell connections to
 * grid and mesh series. Connection builds a single-cell link whose sender writes two values per
 * record and whose receiver reads one. Send then pushes records into it at chosen times. The tests
 * cover time ordering, eviction of old records into a reuse pool, cursor walks, interpolated
 * reads, clone and copy independence, relay copies between series of different sizes, and which
 * class the factory returns for each kind. Each test builds its own objects, and only the factory
 * is shared.
 */
using System.Linq;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using Xunit;

namespace CommonMP.Tests
{
   public class McTranInfoTest
   {
      /// <summary>
      /// One factory instance serves every test, which only call its creation methods.
      /// </summary>
      static readonly McSystemModelFactory FACTORY = new McSystemModelFactory();

      /// <summary>A single-cell connection whose sender sends 2 values and whose receiver reads value 1 with the given interpolation.</summary>
      static McTimeSeriesSingleCellTranInfo Connection(HySDefine.InterpolateType eType)
      {
         // The property is filled in with patterns and a getter, the series is created from it,
         // and then the property is set on the series again.
         McCellArrayTranInfoPropertyInfo csProp = (McCellArrayTranInfoPropertyInfo)FACTORY.CreateTranInfoPropertyInfo(McTranInfoDefine.SINGLE_CELL_SERIAL);
         McTranInfoPattern csSend = new McTranInfoPattern(new HySID("Out"), McTranInfoDefine.SINGLE_CELL_SERIAL, "out");
         // The sender holds two values per cell and the receiver one, so each sent record carries
         // slots 0 and 1.
         csSend.SetCellDataCharacteristic(csSend.CreateCellDataCharacteristic(2));
         McTranInfoPattern csReceive = new McTranInfoPattern(new HySID("In"), McTranInfoDefine.SINGLE_CELL_SERIAL, "in");
         csReceive.SetCellDataCharacteristic(csReceive.CreateCellDataCharacteristic(1));
         csReceive.SetInterpolateType(eType);
         csProp.SetSendTranInfoPattern(csSend);
         csProp.SetReceiveTranInfoPattern(csReceive);
         // The getter maps the receiver's value to the sender's slot 1, which is the positive
         // value written by Send.
         csProp.SetCellDataGetter(new McCellDataGetter(new long[] { 1 }));
         McTimeSeriesSingleCellTranInfo csTran = (McTimeSeriesSingleCellTranInfo)FACTORY.CreateTransData(McTranInfoDefine.SINGLE_CELL_SERIAL, csProp);
         csTran.SetProperty(csProp);
         return csTran;
      }

      static void Send(McTranInfo csTran, double dTime, double dValue)
      {
         McSendCellDataIF csSend = csTran.GetSendCellData();
         csSend.SetCurrentTime(new HySTime(dTime));
         HySCellData[] csCells = csSend.PrepareSendCellD1();
         // Slot 0 gets the negated value and slot 1 the value, so the sign of a received number
         // shows which slot was read.
         csCells[0].m_dData[0] = -dValue;
         csCells[0].m_dData[1] = dValue;
         // The record is stored at the time set above, not at the order of calls.
         csSend.SendData();
      }

      [Fact]
      public void ASeriesKeepsTimeOrderEvictsTheOldestToThePoolAndWalksRecordsAfterATime()
      {
         McTimeSeriesSingleCellTranInfo csTran = Connection(HySDefine.InterpolateType.EXTENSION);
         // With a maximum of three records, a fourth is kept until the receiver has moved past the
         // oldest.
         csTran.SetMaxHoldDataNum(3);
         Send(csTran, 20, 2);
         Send(csTran, 10, 1);
         Send(csTran, 30, 3);
         // The records were sent at 20, 10, 30 but are held sorted by time.
         Assert.Equal(new[] { 10.0, 20.0, 30.0 }, new[] { csTran.GetData(0).GetLastTime().TotalSec(), csTran.GetData(1).GetLastTime().TotalSec(), csTran.GetData(2).GetLastTime().TotalSec() });
         // This reference is kept so the loop below can see the evicted record come back from the
         // pool.
         HySTimeRecordIF csOldest = csTran.GetData(0);
         // past the maximum, the oldest goes only once the receiver has read up to the next record's time
         Send(csTran, 40, 4);
         // Nothing is dropped yet, because the receiver has not read up to 20 s.
         Assert.Equal(4, csTran.GetCount());
         // With the receiver at 20 s, the record at 10 s is no longer needed, since the next
         // record already starts at 20 s.
         csTran.GetReceiveCellData().SetCurrentTime(new HySTime(20));
         Send(csTran, 50, 5);
         // Adding 50 s drops 10 s, so the count stays 4 and the held times are 20, 30, 40 and 50.
         Assert.Equal(4, csTran.GetCount());
         Assert.Equal(20.0, csTran.GetData(0).GetLastTime().TotalSec());
         bool bBack = false;
         // The pool hands out up to 64 records here, and the loop stops once the evicted record
         // reappears.
         for (int i = 0; i < 64 && !bBack; i++)
         {
            HySTimeRecordIF csNew = csTran.CreateNewRecord();
            // a record the series still holds (the one at 20 s, passed by the one at 10 s) never comes back
            Assert.DoesNotContain(Enumerable.Range(0, 4), j => csTran.GetData(j) == csNew);
            bBack = csNew == csOldest;
         }
         Assert.True(bBack);

         // The cursor moves to the first record after 20 s, which is 30 s, and the call returns 3
         // for the records from there on (30, 40 and 50).
         Assert.Equal(3, csTran.SetCursorPlus(new HySTime(20)));
         Assert.Equal(30.0, csTran.GetCursorTime().TotalSec());
         Assert.Equal(3.0, csTran.GetCursorData().m_dData[1]);
         csTran.MoveCursorNext();
         Assert.Equal(40.0, csTran.GetCursorTime().TotalSec());
         // No record lies after 50 s, so the count is 0.
         Assert.Equal(0, csTran.SetCursorPlus(new HySTime(50)));
      }

      [Fact]
      public void ReceiveDataInterpolatesLinearlyOrTakesTheLastRecordAndReadsItsSlot()
      {
         McTimeSeriesSingleCellTranInfo csLinear = Connection(HySDefine.InterpolateType.EXTENSION);
         McTimeSeriesSingleCellTranInfo csLast = Connection(HySDefine.InterpolateType.LAST);
         foreach (McTranInfo csTran in new McTranInfo[] { csLinear, csLast })
         {
            Send(csTran, 0, 10);
            Send(csTran, 100, 20);
         }
         McReceiveCellDataIF csReceive = csLinear.GetReceiveCellData();
         csReceive.SetCurrentTime(new HySTime(25));
         // Linear reading of slot 1 between (0 s, 10) and (100 s, 20) at 25 s gives 10 + 10 ×
         // 25/100 = 12.5.
         Assert.Equal(12.5, csReceive.Data(csReceive.GetInterpolatedCell(0), 0));
         csReceive.SetCurrentTime(new HySTime(150));
         // EXTENSION also extrapolates past the last record: at 150 s, 10 + 10 × 150/100 = 25.
         Assert.Equal(25.0, csReceive.Data(csReceive.GetInterpolatedCell(0)));
         csReceive = csLast.GetReceiveCellData();
         csReceive.SetCurrentTime(new HySTime(99));
         // LAST takes the record at or before 99 s, which is the one at 0 s holding 10.
         Assert.Equal(10.0, csReceive.Data(csReceive.GetInterpolatedCell(0), 0));
         // The receive side reports the ID given to the receive pattern in Connection.
         Assert.Equal(new HySID("In"), csReceive.GetReceivePatternID());
      }

      [Fact]
      public void CloneAndCopyInfoGiveAnEqualIndependentCopy()
      {
         McTimeSeriesSingleCellTranInfo csTran = Connection(HySDefine.InterpolateType.EXTENSION);
         Send(csTran, 10, 1);
         Send(csTran, 20, 2);
         McTimeSeriesSingleCellTranInfo csClone = (McTimeSeriesSingleCellTranInfo)csTran.Clone();
         McTimeSeriesSingleCellTranInfo csCopy = Connection(HySDefine.InterpolateType.EXTENSION);
         // The copy target already holds a record at 5 s, so a count of 2 after CopyInfo shows
         // that CopyInfo replaces it rather than appending.
         Send(csCopy, 5, 9);
         Assert.True(csCopy.CopyInfo(csTran));
         foreach (McTimeSeriesSingleCellTranInfo csOther in new[] { csClone, csCopy })
         {
            Assert.Equal(2, csOther.GetCount());
            csOther.SetCursorFirst();
            Assert.Equal(1.0, csOther.GetCursorData().m_dData[1]);
            Assert.Equal(20.0, csOther.GetLastTime().TotalSec());
         }
         // Adding a record to the source and changing a value in it must not reach the clone, so
         // the clone keeps 2 records and the value 1.
         Send(csTran, 30, 3);
         csTran.SetCursorFirst();
         csTran.GetCursorData().m_dData[1] = 99;
         Assert.Equal(2, csClone.GetCount());
         csClone.SetCursorFirst();
         Assert.Equal(1.0, csClone.GetCursorData().m_dData[1]);
         // Copying from a one-dimensional series into this single-cell one is refused and returns
         // false.
         Assert.False(csCopy.CopyInfo(FACTORY.CreateTransData(McTranInfoDefine.D1_CELL_SERIAL, FACTORY.CreateTranInfoPropertyInfo(McTranInfoDefine.D1_CELL_SERIAL))));
      }

      /// <summary>A series of the kind, lDim by lDim + 1 (by lDim + 2) cells, holding records at the given times.</summary>
      static HySTimeSeriesBase Series(HySObjectKind csKind, long lDim, params double[] dTimes)
      {
         McCellArrayTranInfoPropertyInfo csProp = (McCellArrayTranInfoPropertyInfo)FACTORY.CreateTranInfoPropertyInfo(csKind);
         // Each axis gets a different size, so a mixed-up axis changes the shape.
         csProp.SetDimension(lDim, lDim + 1, lDim + 2);
         HySTimeSeriesBase csSeries = (HySTimeSeriesBase)FACTORY.CreateTransData(csKind, csProp);
         foreach (double dTime in dTimes)
         {
            // The record comes from the series, so it is sized to the series' dimensions.
            HySTimeRecordIF csRecord = csSeries.CreateNewRecord();
            csRecord.SetLastTime(new HySTime(dTime));
            csSeries.AddData(csRecord);
         }
         return csSeries;
      }

      [Fact]
      public void AGridOrMeshSeriesCloneKeepsItsShapeAndARelayCopyTakesEachRecordOnce()
      {
         foreach (HySObjectKind csKind in new[] { McTranInfoDefine.D2_CELL_SERIAL, McTranInfoDefine.D3_CELL_SERIAL, McTranInfoDefine.D2_GIS_MESH_SERIAL, McTranInfoDefine.D3_GIS_MESH_SERIAL })
         {
            HySTimeSeriesBase csSource = Series(csKind, 2, 10, 20, 30);
            McTranInfo csClone = ((McTranInfo)csSource).Clone();
            // The clone already holds the source's three records, and this copy adds none of them
            // again.
            Assert.True(csClone.LastDataCopy((McTranInfo)csSource));
            Assert.Equal(3, ((HySTimeSeriesBase)csClone).GetCount());
            // a relay target of another size, already holding a record, takes the source's history once, then only new records
            HySTimeSeriesBase csTarget = Series(csKind, 1, 5);
            // The first copy replaces the target's record at 5 s with the source's history, and
            // the second copy finds nothing new.
            Assert.True(((McTranInfo)csTarget).LastDataCopy((McTranInfo)csSource));
            Assert.True(((McTranInfo)csTarget).LastDataCopy((McTranInfo)csSource));
            Assert.Equal(new[] { 10.0, 20, 30 }, Enumerable.Range(0, (int)csTarget.GetCount()).Select(i => csTarget.GetData(i).GetLastTime().TotalSec()));
            HySTimeRecordIF csRecord = csSource.CreateNewRecord();
            csRecord.SetLastTime(new HySTime(40));
            csSource.AddData(csRecord);
            // Only the record at 40 s is new, so it is the one appended.
            Assert.True(((McTranInfo)csTarget).LastDataCopy((McTranInfo)csSource));
            Assert.Equal(new[] { 10.0, 20, 30, 40 }, Enumerable.Range(0, (int)csTarget.GetCount()).Select(i => csTarget.GetData(i).GetLastTime().TotalSec()));
         }
      }

      [Fact]
      public void CreateTransDataGivesTheClassOfEachKindAndNullForAnUnknownOne()
      {
         var csKinds = new (HySObjectKind, System.Type)[] {
            (McTranInfoDefine.SINGLE_CELL_SERIAL, typeof(McTimeSeriesSingleCellTranInfo)),
            (McTranInfoDefine.D1_CELL_SERIAL, typeof(McTimeSeriesD1CellArrayTranInfo)),
            (McTranInfoDefine.D2_CELL_SERIAL, typeof(McTimeSeriesD2CellArrayTranInfo)),
            (McTranInfoDefine.D3_CELL_SERIAL, typeof(McTimeSeriesD3CellArrayTranInfo)),
            (McTranInfoDefine.D1_GIS, typeof(McGeoDim1TranInfo)),
            (McTranInfoDefine.D2_GIS_MESH, typeof(McGeoDim2MeshTranInfo)),
            (McTranInfoDefine.D3_GIS_MESH, typeof(McGeoDim3MeshTranInfo)),
            (McTranInfoDefine.D2_GIS_MESH_SERIAL, typeof(McTimeSeriesGeoD2MeshTranInfo)),
            (McTranInfoDefine.D3_GIS_MESH_SERIAL, typeof(McTimeSeriesGeoD3MeshTranInfo)) };
         foreach (var (csKind, csType) in csKinds)
         {
            // IsType checks the exact class, not a base class.
            Assert.IsType(csType, FACTORY.CreateTransData(csKind, FACTORY.CreateTranInfoPropertyInfo(csKind)));
         }
         HySObjectKind csNo = new HySObjectKind("NO_SUCH_KIND");
         Assert.Null(FACTORY.CreateTranInfoPropertyInfo(csNo));
         // An unknown kind gives null even when a valid property is passed.
         Assert.Null(FACTORY.CreateTransData(csNo, FACTORY.CreateTranInfoPropertyInfo(McTranInfoDefine.SINGLE_CELL_SERIAL)));
      }
   }
}
