/*
 * Tests McModelFactorySet, which loads the model libraries listed in the home's configuration and
 * builds models and their data by library ID plus model kind. Under the default list each listed
 * model must yield a cal model, a cal info, property info and initial info, with the factory
 * defaults checked for the reservoir and the dam. Unknown kinds, and kinds asked of a library that
 * does not hold them, give null. A missing DLL and a DLL without the creator entry are logged and
 * skipped. Property reads convert between double and long and leave the argument alone for absent
 * keys.
 */
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.HYSSOP.CoreImpl.HSData;
using Xunit;

namespace CommonMP.Tests
{
   public class McModelFactorySetTest
   {
      /// <summary>
      /// Library IDs are the first key of every Create call below.
      /// </summary>
      static readonly HySID LR = new HySID("PridaVia.LinearReservoirModel.Factory");
      static readonly HySID DAM = new HySID("PridaVia.SimpleDamModel.Factory");
      static readonly HySID TOOL = new HySID("PridaVia.Tool.Factory");

      [Fact]
      public void EachLibraryCreatesEveryModelOfItsListWithTheFactoryDefaults()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            McModelFactorySet csSet = new McModelFactorySet();
            HySDataLinkedList csList = csSet.GetCalModelInfoList();
            // Nine models across all libraries under the home's default library list.
            Assert.Equal(9, csList.GetCount());
            for (long i = 0; i < csList.GetCount(); i++)
            {
               McModelInfo csInfo = (McModelInfo)csList.GetData(i);
               // The third argument is passed as null for every kind, so creation must not need
               // it.
               Assert.NotNull(csSet.CreateCalModel(csInfo.GetLibraryID(), csInfo.GetModelKind(), null));
               Assert.NotNull(csSet.CreateCalInfo(csInfo.GetLibraryID(), csInfo.GetModelKind(), null));
               Assert.NotNull(csSet.CreateModelPropertyInfo(csInfo.GetLibraryID(), csInfo.GetModelKind()));
               Assert.NotNull(csSet.CreateModelInitialInfo(csInfo.GetLibraryID(), csInfo.GetModelKind()));
            }
            HySObjectKind csLrKind = new HySObjectKind("PridaVia.LinearReservoirModel");
            McCellModelPropertyInfo csLr = (McCellModelPropertyInfo)csSet.CreateModelPropertyInfo(LR, csLrKind);
            double dK = 0;
            Assert.True(csLr.GetInfo("m_k", ref dK));
            // The reservoir factory's defaults are m_k 3600 and a step time of 10.
            Assert.Equal(3600.0, dK);
            Assert.Equal(10.0, csLr.GetStepTime());
            double dStorage = 0;
            ((McInitialInfo)csSet.CreateModelInitialInfo(LR, csLrKind)).GetInfo("m_storage", ref dStorage);
            Assert.Equal(10.0, dStorage);
            double dFlood = 0;
            ((McModelPropertyInfo)csSet.CreateModelPropertyInfo(DAM, new HySObjectKind("PridaVia.SimpleDamModel"))).GetInfo("mQflood", ref dFlood);
            Assert.Equal(150.0, dFlood);

            // an unknown kind, or a kind asked of another library
            HySObjectKind csNo = new HySObjectKind("PridaVia.NoSuchModel");
            // An unknown kind, a kind asked of another library (228, 229) and an unknown library
            // all give null rather than throwing.
            Assert.Null(csSet.CreateCalModel(LR, csNo, null));
            Assert.Null(csSet.CreateCalInfo(TOOL, csNo, null));
            Assert.Null(csSet.CreateModelPropertyInfo(TOOL, csNo));
            Assert.Null(csSet.CreateModelInitialInfo(LR, csNo));
            Assert.Null(csSet.CreateCalModel(DAM, csLrKind, null));
            Assert.Null(csSet.CreateModelPropertyInfo(DAM, csLrKind));
            Assert.Null(csSet.CreateCalModel(new HySID("NoSuchLibrary"), csLrKind, null));
         }
      }

      [Fact]
      public void AMissingLibraryAndOneWithoutAnEntryAreLoggedAndSkipped()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            // Replaces the library list: Missing.dll is absent and CommonMPHYSSOPCoreImpl.dll has
            // no BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE entry, so only the dam library is loaded,
            // giving one model.
            csHome.Write("conf/McModelLibrary.cfg", "# libraries\nMissing.dll\nCommonMPHYSSOPCoreImpl.dll\nPridaVia.SimpleDamModel.dll\n");
            McModelFactorySet csSet = new McModelFactorySet();
            Assert.Equal(1, csSet.GetCalModelInfoList().GetCount());
            Assert.Contains("Cannot be found Missing.dll", csHome.Log);
            Assert.Contains("BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE in CommonMPHYSSOPCoreImpl.dll", csHome.Log);
         }
      }

      [Fact]
      public void PropertyValuesConvertBetweenNumberKindsAndAbsentKeysLeaveTheArgument()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            McModelPropertyInfo csProp = (McModelPropertyInfo)new McModelFactorySet().CreateModelPropertyInfo(TOOL, new HySObjectKind("PridaVia.FileInputBasic"));
            double dMargin = 0, dYear = 0, dStep = -1;
            long lYear = 0, lMargin = 0, lAbsent = 42;
            string sPath = null;
            Assert.True(csProp.GetInfo("m_dMarginTime", ref dMargin));   // an int stored on a DOUBLE key
            Assert.Equal(600.0, dMargin);
            // The same DOUBLE key read into a long gives 600, so reads convert between number
            // kinds in both directions (also 260 and 261 for the year key).
            Assert.True(csProp.GetInfo("m_dMarginTime", ref lMargin));
            Assert.Equal(600, lMargin);
            csProp.GetInfo("m_lOriginYear", ref lYear);
            csProp.GetInfo("m_lOriginYear", ref dYear);
            Assert.Equal(1970, lYear);
            Assert.Equal(1970.0, dYear);
            csProp.GetInfo("m_csReadFileNameWithPath", ref sPath);
            Assert.Equal("./ModelSample/FlowSample1.dat", sPath);
            Assert.False(csProp.GetInfo(McPropertyInfo.TIME_STEP, ref dStep));   // removed by the factory
            Assert.Equal(-1, dStep);
            // An absent key returns false and does not touch the argument, which keeps 42.
            Assert.False(csProp.GetInfo("NoSuchKey", ref lAbsent));
            Assert.Equal(42, lAbsent);
         }
      }
   }
}
