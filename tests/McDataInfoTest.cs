/*
 * Tests data-holding classes and text helpers. McModelDataGenerationInfo keeps one parameter file
 * name per model and is reached either by HySObjectKind or by kind string.
 * McCnvrgncIterationInfoBase is copied through CopyInfo and Clone, and later changes to the
 * originals must not reach the copies. GaltaRio's GetWords, ReadLine and sscanf skip '#' comments
 * and blank lines and read numbers with a dot as decimal separator whatever the thread culture.
 */
using System.IO;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.CoreImpl.HSData;
using PridaVia;
using Xunit;

namespace CommonMP.Tests
{
   public class McDataInfoTest
   {
      /// <summary>A model's working data, as a model library writes one.</summary>
      class StorageInfo : McCalInfo
      {
         public double m_dStorage;
         public override McCalInfo Clone() { StorageInfo cs = new StorageInfo(); cs.CopyInfo(this); return cs; }
         public override bool CopyInfo(McCalInfo csOrg) { m_dStorage = ((StorageInfo)csOrg).m_dStorage; return true; }
      }

      [Fact]
      public void ParameterFileNamesAreKeptPerModelKindOrName()
      {
         McModelDataGenerationInfo csInfo = new McModelDataGenerationInfo();
         HySObjectKind csKind = new HySObjectKind("PridaVia.LinearReservoirModel");
         csInfo.AddInfo(csKind, new HySString("a.xml"));
         string sName = "";
         // The entry is added by HySObjectKind but found by its kind string, so both keys reach
         // the same entry.
         Assert.True(csInfo.GetInfo("PridaVia.LinearReservoirModel", ref sName));
         Assert.Equal("a.xml", sName);
         // SetInfo by string overwrites the value added at 90, and the HySObjectKind lookup then
         // sees "b.xml".
         csInfo.SetInfo("PridaVia.LinearReservoirModel", "b.xml");
         HySString csName = new HySString("");
         Assert.True(csInfo.GetInfo(csKind, ref csName));
         Assert.Equal("b.xml", csName.ToString());
         csInfo.DeleteInfo(csKind);
         sName = "kept";
         // After the delete the lookup fails and leaves its ref argument as it was, so "kept"
         // survives.
         Assert.False(csInfo.GetInfo("PridaVia.LinearReservoirModel", ref sName));
         Assert.Equal("kept", sName);
      }

      [Fact]
      public void ConvergenceGroupDataIsCopiedDeep()
      {
         McCnvrgncIterationInfoBase csOrg = new McCnvrgncIterationInfoBase();
         // The element count is 1, so only index 0 is copied; the entry set at index 1 reads back
         // as null from the copy at 133.
         csOrg.SetElementNum(1);
         StorageInfo csCal = new StorageInfo { m_dStorage = 5 };
         csCal.SetID(new HySID("Reservoir"));
         csOrg.SetElementCalInfo(0, csCal);
         csOrg.SetElementCalInfo(1, new StorageInfo());
         HySObjectKind csKind = new HySObjectKind("Ctl");
         csOrg.SetElementInitialInfo(0, new McInitialInfo(new HySID("Lib"), csKind));
         csOrg.SetConnectionNum(1);
         McD1CellArrayTranInfo csTran = new McD1CellArrayTranInfo(1, 1, false);
         csTran.GetCell(0).m_dData[0] = 7;
         csOrg.SetConnectionTranInfo(0, csTran);
         McPropertyInfo csProperty = new McPropertyInfo(new HySID("Lib"), csKind);
         csProperty.AddInfoType("m_k", "k", McDefine.ValKind.DOUBLE);
         csProperty.SetInfo("m_k", 3600.0);
         csOrg.SetCtlInitInfo(new McInitialInfo(new HySID("Lib"), csKind));
         csOrg.SetCtlPropertyInfo(csProperty);
         // This change comes after SetCtlPropertyInfo but before the copies, yet both copies read
         // 3600 at 140, so the setter must have kept its own copy of the property.
         csProperty.SetInfo("m_k", 1.0);

         McCnvrgncIterationInfoBase csCopy = new McCnvrgncIterationInfoBase();
         Assert.True(csCopy.CopyInfo(csOrg));
         McCnvrgncIterationInfoBase csClone = (McCnvrgncIterationInfoBase)csOrg.Clone();
         // The originals change only after copying, so the copy still reading 5 and 7 shows that
         // the cal info and the transfer cells were duplicated, not shared.
         csCal.m_dStorage = 9;
         csTran.GetCell(0).m_dData[0] = 8;
         Assert.Equal(5, ((StorageInfo)csCopy.GetElementCalInfo(0)).m_dStorage);
         Assert.Equal(new HySID("Reservoir"), csCopy.GetElementCalInfo(0).GetID());
         Assert.Null(csCopy.GetElementCalInfo(1));
         Assert.Equal(7, ((McD1CellArrayTranInfo)csCopy.GetConnectionTranInfo(0)).GetCell(0).m_dData[0]);
         Assert.NotSame(csOrg.GetElementInitialInfo(0), csCopy.GetElementInitialInfo(0));
         foreach (McCnvrgncIterationInfoBase csOther in new[] { csCopy, csClone })
         {
            double dK = 0;
            Assert.True(csOther.GetCtlPropertyInfo().GetInfo("m_k", ref dK));
            Assert.Equal(3600, dK);
            Assert.NotNull(csOther.GetCtlInitInfo());
         }
      }

      [Fact]
      public void TextHelpersSkipCommentsAndReadNumbers()
      {
         // The input is a comment line, a blank line, a data line with a trailing comment, and a
         // whitespace-only line. GetWords returns the data line's words, then null once only
         // skippable lines remain, and a further call throws exactly System.Exception
         // (Assert.Throws does not accept subclasses).
         StreamReader csReader = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("# head\n\n  1 2.5  # note\n   \n")));
         Assert.Equal(new[] { "1", "2.5" }, GaltaRio.GetWords(csReader));
         Assert.Null(GaltaRio.GetWords(csReader));
         Assert.Throws<System.Exception>(() => GaltaRio.GetWords(csReader));
         csReader = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("# head\n  3 # x\n")));
         // The text from '#' on is cut, but the leading spaces and the space before '#' stay.
         Assert.Equal("  3 ", GaltaRio.ReadLine(csReader));
         Assert.Null(GaltaRio.ReadLine(csReader));
         double d1 = 0, d2 = 0, d3 = 0;
         // The return value is the number of %f fields filled, and 2e3 is read in exponent form as
         // 2000.
         Assert.Equal(3, GaltaRio.sscanf("Q= 1.5, 2e3, -4", "Q= %f, %f, %f", ref d1, ref d2, ref d3));
         Assert.Equal(new[] { 1.5, 2000, -4 }, new[] { d1, d2, d3 });
         // "none" does not match the literal "Q= ", so nothing is filled and 0 is returned.
         Assert.Equal(0, GaltaRio.sscanf("none", "Q= %f, %f, %f", ref d1, ref d2, ref d3));
      }

      [Fact]
      public void ScanReadsDottedDecimalsUnderACommaCulture()
      {
         System.Globalization.CultureInfo csOld = System.Globalization.CultureInfo.CurrentCulture;
         // de-DE uses the comma as decimal separator, so dotted numbers read correctly here show
         // that sscanf does not depend on the current culture; the finally block restores the
         // culture for other tests on this thread.
         System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
         try
         {
            double d1 = 0, d2 = 0, d3 = 0;
            Assert.Equal(3, GaltaRio.sscanf("Q= 1.5, 0.25, -4.75", "Q= %f, %f, %f", ref d1, ref d2, ref d3));
            Assert.Equal(new[] { 1.5, 0.25, -4.75 }, new[] { d1, d2, d3 });
         }
         finally
         {
            System.Threading.Thread.CurrentThread.CurrentCulture = csOld;
         }
      }
   }
}
