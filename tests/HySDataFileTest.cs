/*
 * Tests file-level helpers. HySCSVFileData reads time and distance series and is walked with its
 * cursor, and HySCSVFileDim2Data reads one grid per time. HySFile reads and writes text line by
 * line and stores binary data files that only the program's own types can be read back from.
 * HySXMLDataFile follows a lock, edit, save and commit cycle in which changes reach the disk only
 * on Commit, and a delete takes effect the same way. Each test works with relative file names
 * inside a HySTestHome.
 */
using System.IO;
using System.Linq;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using Xunit;

namespace CommonMP.Tests
{
   public class HySDataFileTest
   {
      /// <summary>
      /// Minutes to a HySTime in seconds: Min(20) is 1200 s.
      /// </summary>
      static HySTime Min(long lMin)
      {
         return new HySTime(lMin * 60.0);
      }

      [Fact]
      public void CsvTablesAreReadIntoSeriesAndWalkedByTheirKey()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // The first line names the format and version, the second the kind, and the third the
            // column names. The three rows fall at 600, 1200 and 1800 s from the 1970 start, as
            // the 1200 s read below shows.
            csHome.Write("Series.csv", "HySCSVFileData,1.00\nkind,時系列\nTime,A,B\n1970/01/01 00:10:00,1,10\n1970/01/01 00:20:00,2,20\n1970/01/01 00:30:00,3,30\n");
            HySCSVFileData csData = new HySCSVFileData(HySCSVFileData.DATA_KIND.TIME_SERIES_DATA, 1);
            csData.SetFileName("Series.csv");
            Assert.Equal(0, csData.ReadCSVFile());
            // Three rows and two series, A and B.
            Assert.Equal(new long[] { 3, 2 }, new[] { csData.GetCount(), csData.GetSeriesNum() });
            HySTime csTime = null;
            double[] dValues = new double[2];
            // The return code tells where the time falls. It is 2 for an exact row time here, 1
            // for 25 min between rows, and 0 for 40 min past the last row.
            Assert.Equal(2, csData.SetCursor(Min(20)));
            // The values array must hold the series count passed in, 2 here.
            Assert.True(csData.GetCursorTimeSeriesData(ref csTime, ref dValues, 2));
            Assert.Equal(new[] { 1200.0, 2, 20 }, new[] { csTime.TotalSec(), dValues[0], dValues[1] });
            Assert.Equal(1, csData.SetCursor(Min(25)));
            // From the 25-minute position, SetCursorPlus with 5 min returns 3 and leaves the
            // cursor on the first row, 600 s, as the next read shows.
            Assert.Equal(3, csData.SetCursorPlus(Min(5)));
            csData.GetCursorTimeSeriesData(ref csTime, ref dValues, 2);
            Assert.Equal(600, csTime.TotalSec());
            Assert.Equal(1, csData.SetCursorPlus(Min(20)));
            Assert.Equal(0, csData.SetCursor(Min(40)));
            csData.RemoveLastData();
            // RemoveLastData dropped the 30-minute row, so 30 min now lies past the last row and
            // gives 0.
            Assert.Equal(0, csData.SetCursor(Min(30)));
            Assert.Equal(2, csData.GetCount());

            // A distance table has a numeric key column instead of times.
            csHome.Write("Line.csv", "HySCSVFileData,1.00\nkind,distance\nKm,H\n0.5,1.5\n1.0,2.5\n");
            csData.SetFileName("Line.csv");
            Assert.Equal(0, csData.ReadCSVFile());
            double dKey = 0;
            double[] dH = new double[1];
            csData.SetCursorFirst();
            // SetCursorFirst and one MoveCursorNext land on the second row, key 1.0 and value 2.5.
            csData.MoveCursorNext();
            Assert.True(csData.GetCursorCommonSeriesData(ref dKey, ref dH, 1));
            Assert.Equal(new[] { 1.0, 2.5 }, new[] { dKey, dH[0] });
            // A distance table cannot be read as a time series.
            Assert.False(csData.GetCursorTimeSeriesData(ref csTime, ref dValues, 1));

            csHome.Write("Bad.csv", "HySCSVFileData,1.00\nkind,distance\nKm,H\n0.5,x\n");
            csData.SetFileName("Bad.csv");
            // A value that is not a number fails the whole read with -1.
            Assert.Equal(-1, csData.ReadCSVFile());
            csHome.Write("Other.csv", "HySCSVFileDim2Data,1.00\n");
            csData.SetFileName("Other.csv");
            // A file whose header names another format is refused with -1.
            Assert.Equal(-1, csData.ReadCSVFile());
         }
      }

      [Fact]
      public void GridCsvIsReadOneGridPerTime()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // "X,3,Y,2" gives dimensions 3 and 2. Rows r1 and r2 follow each time line, and the
            // third time block has only one row.
            csHome.Write("Grid.csv", "HySCSVFileDim2Data\n,時系列\nX,3,Y,2\n\n1970/01/01 01:00:00\nr1,1,2,3\nr2,4,5\n1970/01/01 02:00:00\nr1,7,8,9\nr2,10,11,12\n1970/01/01 03:00:00\nr1,1,2,3\n");
            HySFile csFile = new HySFile("Grid.csv");
            csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            HySCSVFileDim2Data csData = new HySCSVFileDim2Data();
            // The result is 2 for this text, and two grids are read back below.
            Assert.Equal(2, csData.ReadCSVFile(csFile));
            csFile.Close();
            long lDim1 = 0, lDim2 = 0;
            csData.GetDimention(ref lDim1, ref lDim2);
            Assert.Equal(new long[] { 3, 2 }, new[] { lDim1, lDim2 });
            HySCSVFileDim2Data.CSVDim2Recorde csFirst = (HySCSVFileDim2Data.CSVDim2Recorde)csData.GetDataList().GetData(0);
            Assert.Equal(3600, csFirst.GetTime().TotalSec());
            // Row r2 of the first grid has only two values, and the missing third value reads as
            // 0.
            Assert.Equal(new double[] { 4, 5, 0 }, csFirst.GetData()[1].GetData());
            Assert.Equal(new double[] { 10, 11, 12 }, ((HySCSVFileDim2Data.CSVDim2Recorde)csData.GetDataList().GetData(1)).GetData()[1].GetData());

            csHome.Write("BadGrid.csv", "HySCSVFileDim2Data\n,時系列\nX,1,Y,1\n\nnot a time\nr1,1\n");
            csFile = new HySFile("BadGrid.csv");
            csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            // A time line that cannot be parsed fails the read with -1.
            Assert.Equal(-1, csData.ReadCSVFile(csFile));
            csFile.Close();
         }
      }

      [Fact]
      public void TextIsReadLineByLineUpToItsEndAndClosesAfterReadAndWrite()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            csHome.Write("Lines.txt", "1\n2\n3\n");
            HySFile csFile = new HySFile("Lines.txt");
            csFile.Open(HySFile.OPEN_MODE.READ, HySFile.READ_WRITE_MODE.UNICODE, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            string sLine = "", sAll = "";
            // FEof returns nonzero while text remains, so the loop stops at the end of the file.
            while (csFile.FEof() != 0)
            {
               csFile.ReadText(ref sLine);
               // ReadText gives each line without its line end, so the three lines join to "123".
               sAll += sLine;
            }
            Assert.Equal("123", sAll);
            Assert.Equal(0, csFile.Close());

            csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ_WRITE, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            // ReadText returns 1 when a line was read.
            Assert.Equal(1, csFile.ReadText(ref sLine));
            // After one line has been read, the written "4" still ends up after all the existing
            // lines, as the final check shows.
            Assert.Equal(0, csFile.WriteText("4"));
            Assert.Equal(0, csFile.Close());
            Assert.Equal("1234", csHome.Read("Lines.txt").Replace("\n", ""));
         }
      }

      [Fact]
      public void DataFilesReadOnlyTheTypesTheProgramStores()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            HySFile csFile = new HySFile("Own.dat");
            csFile.Open(HySFile.OPEN_MODE.WRITE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            HySDataLinkedList csList = new HySDataLinkedList();
            csList.AddLast(new HySString("a"));
            // DataWrite and DataRead round-trip a HySDataLinkedList with its contents.
            Assert.True(csFile.DataWrite(csList));
            csFile.Close();
            csFile.Open(HySFile.OPEN_MODE.READ, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            Assert.Equal("a", ((HySDataLinkedList)csFile.DataRead()).GetData(0).ToString());
            csFile.Close();

            csFile = new HySFile("Other.dat");
            csFile.Open(HySFile.OPEN_MODE.WRITE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            // The StringBuilder is stored with SerializeAndSave, which is not a type the program
            // stores itself.
            csFile.SerializeAndSave(new System.Text.StringBuilder("b"));
            csFile.Close();
            csFile.Open(HySFile.OPEN_MODE.READ, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR);
            // Reading it back throws SerializationException instead of returning the object.
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => csFile.LoadAndDeserialize());
            csFile.Close();
         }
      }

      [Fact]
      public void XmlDataFileIsWrittenEditedAndDeletedOnlyOnCommit()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            string sPath = Path.Combine(csHome.m_sHome, "Data.xml");
            HySXMLDataFile csNew = new HySXMLDataFile(sPath);
            // Save before Lock fails.
            Assert.False(csNew.Save());
            Assert.True(csNew.Lock());
            HySXmlNode csRoot = csNew.CreateRoot("Root");
            HySXmlNode csItem = csNew.CreateElement("Item");
            csItem.SetAttribute("v", "1");
            csRoot.AppendChild(csItem);
            // A root can be created only once, and a second CreateRoot returns null.
            Assert.Null(csNew.CreateRoot("Other"));
            Assert.True(csNew.Save());
            // Save alone does not write the file; only Commit does.
            Assert.False(File.Exists(sPath));
            Assert.True(csNew.Commit());
            csNew.Unlock();
            Assert.Equal("1", HySXMLDataFile.GetSingleChildNode(new HySXMLDataFile(sPath).GetRootNode(), "Item").GetAttribute("v"));

            HySXMLDataFile csEdit = new HySXMLDataFile(sPath);
            Assert.True(csEdit.Lock());
            // The same object cannot be locked twice while it already holds the lock.
            Assert.False(csEdit.Lock());
            // Editing an existing file goes through GetRootNodeForUpdate while the lock is held.
            csRoot = csEdit.GetRootNodeForUpdate();
            csRoot.AppendChild(csEdit.CreateElement("Item"));
            Assert.True(csEdit.Save());
            Assert.True(csEdit.Commit());
            csEdit.Unlock();
            // After the commit, only Data.xml matches Data.*, so no side files are left behind.
            Assert.Equal(new[] { "Data.xml" }, Directory.GetFiles(csHome.m_sHome, "Data.*").Select(Path.GetFileName));
            Assert.Equal(2, HySXMLDataFile.GetChildNodeList(new HySXMLDataFile(sPath).GetRootNode(), "Item").GetCount());
            // A missing child name gives null, not an empty list.
            Assert.Null(HySXMLDataFile.GetChildNodeList(new HySXMLDataFile(sPath).GetRootNode(), "None"));

            HySXMLDataFile csDelete = new HySXMLDataFile(sPath);
            // Delete without a lock fails.
            Assert.False(csDelete.Delete());
            Assert.True(csDelete.Lock());
            Assert.True(csDelete.Delete());
            // The file stays on disk until the delete is committed.
            Assert.True(File.Exists(sPath));
            Assert.True(csDelete.Commit());
            csDelete.Unlock();
            Assert.False(File.Exists(sPath));
         }
      }

      [Fact]
      public void AnXmlDataFileLockedAgainAfterUnlockEditsWhatWasCommitted()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            string sPath = Path.Combine(csHome.m_sHome, "Data.xml");
            HySXMLDataFile csFile = new HySXMLDataFile(sPath);
            Assert.True(csFile.Lock());
            csFile.CreateRoot("Root").AppendChild(csFile.CreateElement("Item"));
            Assert.True(csFile.Save() && csFile.Commit());
            csFile.Unlock();
            // Relocking the same object after Unlock edits the committed content, so the second
            // Item is added to the first.
            Assert.True(csFile.Lock());
            csFile.GetRootNodeForUpdate().AppendChild(csFile.CreateElement("Item"));
            Assert.True(csFile.Save() && csFile.Commit());
            csFile.Unlock();
            Assert.Equal(2, HySXMLDataFile.GetChildNodeList(new HySXMLDataFile(sPath).GetRootNode(), "Item").GetCount());
            // a delete committed before Unlock is not run again by the next lock's Commit
            Assert.True(csFile.Lock() && csFile.Delete() && csFile.Commit());
            csFile.Unlock();
            // A second object recreates the file after the committed delete.
            HySXMLDataFile csOther = new HySXMLDataFile(sPath);
            Assert.True(csOther.Lock());
            csOther.CreateRoot("Root");
            Assert.True(csOther.Save() && csOther.Commit());
            csOther.Unlock();
            // A commit with no pending change leaves the recreated file in place.
            Assert.True(csFile.Lock() && csFile.Commit());
            csFile.Unlock();
            Assert.True(File.Exists(sPath));
         }
      }
   }
}
