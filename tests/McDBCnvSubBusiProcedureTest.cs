/*
 * Checks that a database command carrying the convert sub-event saves each project container in a
 * linked list as a .cmprj file in a DataHome group folder, and then answers the viewer. Project
 * builds the containers. A command with any other sub-event number must leave no folders and send
 * no answer. When a file name is already taken, the existing file stays untouched, and the project
 * is written under its name plus its ID.
 */
using System.IO;
using System.Linq;
using CommonMP.BELVOLOR.CoreImpl.Data.ProjectCtl;
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using Xunit;

namespace CommonMP.Tests
{
   public class McDBCnvSubBusiProcedureTest
   {
      /// <summary>
      /// Sets the goal time and the project info, so that the read-back below can check that the
      /// ID, the name and the 3600 s goal time survive the save.
      /// </summary>
      static HySSimulationDataContainer Project(string sID, string sName)
      {
         HySSimulationDataContainer csContainer = new HySSimulationDataContainer();
         csContainer.SetGoalTime(new HySTime(3600));
         csContainer.SetData(McDefine.HYM_DATA_PROJECT_INFO, new McProjectInfData(new HySID(sID), new HySString(sName)));
         return csContainer;
      }

      [Fact]
      public void ProjectsAreSavedIntoTheDataHomeAndTheViewerIsAnswered()
      {
         using (HySTestHome csHome = new HySTestHome())
         {
            string sGroup = Path.Combine(csHome.m_sHome, "DataHome", "CmpProject.Ver1.0");
            Directory.CreateDirectory(sGroup);
            // Project P2 is named Clash, so its plain file name collides with this file.
            File.WriteAllText(Path.Combine(sGroup, "Clash.cmprj"), "already there");
            McSimulationTest.Business csBusi = new McSimulationTest.Business();
            HySDataLinkedList csList = new HySDataLinkedList();
            csList.AddLast(Project("P1", "First"));
            csList.AddLast(Project("P2", "Clash"));

            // Sub-event 99 is not the convert ID, so nothing is saved and the viewer gets nothing.
            csBusi.Command(HySEventObject.CMND_DB_COMMON, csList, 99);
            Assert.False(Directory.Exists(Path.Combine(sGroup, "SCF")));
            Assert.Empty(csBusi.m_csViewer.m_csEvents);

            csBusi.Command(HySEventObject.CMND_DB_COMMON, csList, McDefine.HYM_PRJDATA_CONVERT_SET_ID);
            // WaitFor keeps dispatching events until the NOTICE_DB_OK notice reaches the recorder.
            Assert.True(csBusi.WaitFor(HySEventObject.NOTICE_DB_OK));
            HySEventObject csAnswer = csBusi.m_csViewer.m_csEvents.Single();
            Assert.Equal(McDefine.HYM_PRJDATA_IMPORT, csAnswer.GetSubEventNo());
            // The answer's list holds two entries, one for each project sent.
            Assert.Equal(2, ((HySDataLinkedList)csAnswer.GetSubData()).GetCount());
            foreach (string sDir in new[] { "InputData", "ParameterData", "OutputData", "RefInfo", "SCF", "Supp" })
            {
               Assert.True(File.Exists(Path.Combine(sGroup, sDir, "ReadMe.txt")));
            }
            Assert.Equal("already there", File.ReadAllText(Path.Combine(sGroup, "Clash.cmprj")));
            // P1 keeps its name, while P2 is stored as Clash_P2.cmprj with its stored project name
            // changed to Clash_P2 as well.
            foreach (var (sFile, sID, sName) in new[] { ("First.cmprj", "P1", "First"), ("Clash_P2.cmprj", "P2", "Clash_P2") })
            {
               HySFile csFile = new HySFile(Path.Combine(sGroup, sFile));
               // Open returning 0 means the file opened.
               Assert.Equal(0, csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR));
               HySSimulationDataContainer csRead = (HySSimulationDataContainer)csFile.DataRead();
               csFile.Close();
               McProjectInfData csInfo = (McProjectInfData)csRead.GetData(McDefine.HYM_DATA_PROJECT_INFO);
               Assert.Equal(new HySID(sID), csInfo.GetProjectID());
               Assert.Equal(sName, csInfo.GetProjectName().ToString());
               Assert.Equal(3600.0, csRead.GetGoalTime().TotalSec());
            }
         }
      }
   }
}
