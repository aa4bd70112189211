/*
 * Tests the file-based calculation result store through HySCalResultDataDBA, and also full sample
 * runs started with HySStart.Main. Each test that touches files runs inside a HySTestHome, and
 * file paths are checked under its m_sHome. Stock builds records keyed by element, lot, a result
 * ID made of lot and element, and a sequence number. Query wraps one search condition, and
 * Elements reads back sorted element IDs. Together these check registering, fetching, searching,
 * updating and deleting, the duplicate rules, the percent-encoded record ID strings, and the lots,
 * grids and thinned series that sample runs leave behind.
 */
using System.IO;
using System.Linq;
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSDBA;
using CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase;
using CommonMP.Start;
using Xunit;

namespace CommonMP.Tests
{
   public class HySCalResultDataDBATest
   {
      /// <summary>
      /// Folder, relative to the home directory, where the store keeps CalResultData.mng and its
      /// text copy CalResultData.mng.txt.
      /// </summary>
      const string DB = "DB/CalResult/";

      /// <summary>
      /// The result ID joins lot and element with "/": Stock("A", 0) gets "Lot1/A", and Stock("C",
      /// 0, "Lot2") gets "Lot2/C". The data kind is "Kind" plus the element, and the payload is
      /// "data of " plus the element.
      /// </summary>
      static HySStockData Stock(string sElement, long lSeqNo, string sLot = "Lot1")
      {
         HySStockData csStock = new HySStockData(McDefine.SIMULATOR_KIND, new HySID("Project"));
         HySDataHashTable csKey = new HySDataHashTable();
         csKey.AddObject(HySCalResultDataQueryFieldNames.ELEMENT_ID, new HySID(sElement));
         csKey.AddObject(HySQueryFieldNames.LOT_ID, new HySID(sLot));
         csKey.AddObject(HySCalResultMetaKeyDefines.CALC_RESULT_ID, new HySID(sLot + "/" + sElement));
         csKey.AddObject(HySCalResultDataQueryFieldNames.CALC_RESULT_SEQNO, new HySLong(lSeqNo));
         csStock.SetKeyInfo(csKey);
         csStock.SetDataKind(new HySObjectKind("Kind" + sElement));
         csStock.SetData(new HySString("data of " + sElement));
         return csStock;
      }

      /// <summary>
      /// Builds a query with one entry. More entries can be added with SetQueryEntryData, and the
      /// two-entry search in the first test finds only records that meet both.
      /// </summary>
      static HySQueryCtlData Query(HySString csField, HySQueryCompareMode eMode, object csValue)
      {
         HySQueryCtlData csQuery = new HySQueryCtlData();
         csQuery.SetQueryEntryData(new HySQueryEntryData(csField, eMode, csValue));
         return csQuery;
      }

      /// <summary>
      /// The IDs are sorted so that assertions do not depend on the order the store returns records
      /// in. i2 only fills the ref parameter of GetKeyInfo.
      /// </summary>
      static string[] Elements(HySStockDataList csList)
      {
         return Enumerable.Range(0, (int)csList.GetCount()).Select(i => ((HySStockData)csList.GetData(i)).GetKeyInfo(ref i2)[HySCalResultDataQueryFieldNames.ELEMENT_ID].ToString()).OrderBy(s => s).ToArray();
      }
      /// <summary>
      /// A shared variable used only to pass GetKeyInfo its ref argument; its value is never read.
      /// </summary>
      static long i2;

      [Fact]
      public void RegisterFetchSearchUpdateAndDelete()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            HySCommonDBA csDBA = new HySCalResultDataDBA();
            HySStockData csA = Stock("A", 0), csB = Stock("B", 0), csC = Stock("C", 0, "Lot2");
            HySStockDataList csList = new HySStockDataList();
            csList.AddLast(csA);
            csList.AddLast(csB);
            // Registration accepts a list as well as a single record.
            Assert.True(csDBA.RegisterNew(csList));
            Assert.True(csDBA.RegisterNew(csC));
            Assert.True(File.Exists(Path.Combine(csHome.m_sHome, DB + "CalResultData.mng")));
            // The text copy is read as Shift_JIS and must list key fields as NAME=value.
            Assert.Contains("ELEMENT_ID=B", File.ReadAllText(Path.Combine(csHome.m_sHome, DB + "CalResultData.mng.txt"), System.Text.Encoding.GetEncoding("Shift_JIS")));

            HySStockData csGot;
            Assert.True(csDBA.GetData(csB.GetID(), out csGot));
            Assert.Equal("data of B", csGot.GetData().ToString());
            // An unknown ID returns false rather than throwing.
            Assert.False(csDBA.GetData(new HySID("no such id"), out csGot));

            HySStockDataList csFound;
            // EQUALS on the lot finds A and B only. C is in Lot2.
            Assert.True(csDBA.SearchList(Query(HySQueryFieldNames.LOT_ID, HySQueryCompareMode.EQUALS, new HySID("Lot1")), out csFound));
            Assert.Equal(new[] { "A", "B" }, Elements(csFound));
            // IN takes an array of IDs and matches across lots, here A from Lot1 and C from Lot2.
            Assert.True(csDBA.SearchList(Query(HySCalResultDataQueryFieldNames.ELEMENT_ID, HySQueryCompareMode.IN, new[] { new HySID("A"), new HySID("C") }), out csFound));
            Assert.Equal(new[] { "A", "C" }, Elements(csFound));
            HySQueryCtlData csBoth = Query(HySQueryFieldNames.LOT_ID, HySQueryCompareMode.EQUALS, new HySID("Lot1"));
            // Lot1 gives A and B, and NOT A leaves only B.
            csBoth.SetQueryEntryData(new HySQueryEntryData(HySCalResultDataQueryFieldNames.ELEMENT_ID, HySQueryCompareMode.NOT, new HySID("A")));
            Assert.True(csDBA.SearchList(csBoth, out csFound));
            Assert.Equal(new[] { "B" }, Elements(csFound));

            csB.SetData(new HySString("new data of B"));
            // Update replaces the stored data under the same ID, as the next fetch shows.
            Assert.True(csDBA.Update(csB));
            Assert.True(csDBA.GetData(csB.GetID(), out csGot));
            Assert.Equal("new data of B", csGot.GetData().ToString());

            // Deleting by query removes both Lot1 records. A query with no entries then matches
            // everything, which is C alone.
            Assert.True(csDBA.Delete(Query(HySQueryFieldNames.LOT_ID, HySQueryCompareMode.EQUALS, new HySID("Lot1"))));
            Assert.True(csDBA.SearchList(new HySQueryCtlData(), out csFound));
            Assert.Equal(new[] { "C" }, Elements(csFound));
            // Removing the last record also removes both management files.
            Assert.True(csDBA.Delete(csC.GetID()));
            Assert.False(File.Exists(Path.Combine(csHome.m_sHome, DB + "CalResultData.mng")));
            Assert.False(File.Exists(Path.Combine(csHome.m_sHome, DB + "CalResultData.mng.txt")));
         }
      }

      [Fact]
      public void ADuplicateIDOrResultAndSequenceNumberIsRefused()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            HySCommonDBA csDBA = new HySCalResultDataDBA();
            HySStockData csA = Stock("A", 0);
            Assert.True(csDBA.RegisterNew(csA));
            // Registering the same object again is refused for its existing ID.
            Assert.False(csDBA.RegisterNew(csA));
            // A new object with the same result ID and sequence number is also refused.
            Assert.False(csDBA.RegisterNew(Stock("A", 0)));
            // Sequence number 1 for the same result is accepted.
            Assert.True(csDBA.RegisterNew(Stock("A", 1)));
            // The same element and sequence in Lot2 is accepted because the result ID "Lot2/A"
            // differs.
            Assert.True(csDBA.RegisterNew(Stock("A", 0, "Lot2")));
         }
      }

      [Fact]
      public void ASequenceNumberIsAcceptedBesideAStoredResultWithoutOne()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            HySCommonDBA csDBA = new HySCalResultDataDBA();
            HySStockData csNone = Stock("A", 0);
            // Removes the sequence number from the key, so the stored record has none.
            csNone.GetKeyInfo(ref i2).DeleteData(HySCalResultDataQueryFieldNames.CALC_RESULT_SEQNO);
            Assert.True(csDBA.RegisterNew(csNone));
            // A record with sequence number 0 is then accepted beside the one that has none.
            Assert.True(csDBA.RegisterNew(Stock("A", 0)));
         }
      }

      [Fact]
      public void ACharacterOutsideTheBasicPlaneGetsAFolderNameOfItsOwn()
      {
         // Each argument is percent-encoded as UTF-8 bytes, with a space as %20, and the parts are
         // joined by "_". A character outside the basic plane becomes four bytes.
         Assert.Equal("%F0%A0%80%8B_a%20b%E6%97%A5", HySFileRecordIDUtility.CreateIDString("\U0002000B", "a b\u65E5"));
         // Two different supplementary characters must give different strings, so the surrogate
         // pair is encoded as one character.
         Assert.NotEqual(HySFileRecordIDUtility.CreateIDString("\U0002000B"), HySFileRecordIDUtility.CreateIDString("\U0002000C"));
      }

      [Fact]
      public void TheSampleStoresEachRunAsANewLotThinnedAndFlushedAtTheEnd()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // The Replace only takes effect when the sample holds this exact text, including the
            // line break and six spaces of indentation. The result raises StoreDataSize to 100 and
            // ThinOutSize to 4.
            csHome.Write("Thin.xml", csHome.Read("ModelSample/DBSample.xml").Replace("<Info Key=\"StoreDataSize\" Value=\"12\" />\n      <Info Key=\"ThinOutSize\" Value=\"0\" />",
               "<Info Key=\"StoreDataSize\" Value=\"100\" />\n      <Info Key=\"ThinOutSize\" Value=\"4\" />"));
            // Each run registers its results under a new lot, so three runs give three lots.
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/DBSample.xml" }));
            Assert.Equal(0, HySStart.Main(new[] { "ModelSample/DBSample.xml" }));
            Assert.Equal(0, HySStart.Main(new[] { "Thin.xml" }));
            HySStockDataList csAll;
            Assert.True(new HySCalResultDataDBA().SearchList(new HySQueryCtlData(), out csAll));
            var csByLot = Enumerable.Range(0, (int)csAll.GetCount()).Select(i => (HySStockData)csAll.GetData(i))
               .GroupBy(s => s.GetKeyInfo(ref i2)[HySQueryFieldNames.LOT_ID].ToString()).ToList();
            Assert.Equal(3, csByLot.Count);
            Assert.Equal(5, csByLot[0].Count());   // two registrations of outflow and storage, and the rain grid

            HySStockDataList csRain;
            // Every run stores a RainDB record, and the first one returned is the one checked.
            Assert.True(new HySCalResultDataDBA().SearchList(Query(HySCalResultDataQueryFieldNames.ELEMENT_ID, HySQueryCompareMode.EQUALS, new HySID("RainDB")), out csRain));
            HySTimeSeriesD2CellArrayData csGrid = (HySTimeSeriesD2CellArrayData)((HySStockData)csRain.GetData(0)).GetData();
            Assert.Equal(3, csGrid.GetDimension1());
            Assert.Equal(2, csGrid.GetDimension2());
            // the grid at 0 s, sent at the start, is stored first; the next is the file's grid of 2s at 3600 s
            Assert.Equal(0.0, csGrid.GetData(0).GetLastTime().TotalSec());
            HySCellArray csSecond = (HySCellArray)csGrid.GetData(1);
            Assert.Equal(3600.0, csSecond.GetLastTime().TotalSec());
            // A 3 by 2 grid has six cells, and each is read at its first value.
            Assert.Equal(new[] { 2.0, 2, 2, 2, 2, 2 }, Enumerable.Range(0, 6).Select(i => csSecond.GetCell(i).m_dData[0]));

            // thinning 4: the outflow sent at the start (0 s) and every fifth step after it, 3000, 6000, 9000 s, then the
            // last one (10800 s) flushed at the end
            HySStockDataList csThin;
            // Narrows the search to the third run's lot and the DamDB element, so exactly the
            // thinned outflow is read.
            HySQueryCtlData csQuery = Query(HySQueryFieldNames.LOT_ID, HySQueryCompareMode.EQUALS, new HySID(csByLot[2].Key));
            csQuery.SetQueryEntryData(new HySQueryEntryData(HySCalResultDataQueryFieldNames.ELEMENT_ID, HySQueryCompareMode.EQUALS, new HySID("DamDB")));
            Assert.True(new HySCalResultDataDBA().SearchList(csQuery, out csThin));
            HySTimeSeriesBase csOut = (HySTimeSeriesBase)((HySStockData)csThin.GetData(0)).GetData();
            // Every fifth step spaced 3000 s apart implies a 600 s step. The final 10800 s is the
            // goal time of the sample.
            Assert.Equal(new[] { 0.0, 3000, 6000, 9000, 10800 }, Enumerable.Range(0, (int)csOut.GetCount()).Select(i => csOut.GetData(i).GetLastTime().TotalSec()));
         }
      }

      [Fact]
      public void ARunThatEndsAtItsStartCompletesItsResultOutputWithoutAnError()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // Setting GoalTime to 0 makes the run end at its start time.
            csHome.Write("Zero.xml", csHome.Read("ModelSample/DBSample.xml").Replace("GoalTime=\"10800\"", "GoalTime=\"0\""));
            Assert.Equal(0, HySStart.Main(new[] { "Zero.xml" }));
            // "Simulation complete" is the text HySStartViewerJob logs on the completion notice.
            Assert.Contains("Simulation complete", csHome.Log);
            Assert.DoesNotContain("CompleteCalculation Exception", csHome.Log);
         }
      }
   }
}
