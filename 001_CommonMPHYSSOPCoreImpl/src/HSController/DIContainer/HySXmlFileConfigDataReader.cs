/*
 * Reads factory config from an XML file found at the data path plus the file name, and passes the
 * parsed document to HySConfigDataHandler. If the file does not exist, no reader is created and
 * null is returned, unlike the CSV reader. HySConfigDataManager can therefore end up holding null
 * data.
 */
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
    public class HySXmlFileConfigDataReader : HySConfigDataReader
   {
      private string m_csFileName, m_csDataPath;

      public HySXmlFileConfigDataReader(HySString csDataPath, HySString csFileName)
      {
         m_csDataPath = csDataPath.ToString();
         m_csFileName = csFileName.ToString();
      }
      public override HySConfigData ConfigDataLoad()
      {
         HySXmlReader csXmlReader = null;
         HySConfigData csConfigData = null;
         // The path and the name are joined with no separator; the reader factory supplies a path
         // that ends in a backslash.
         HySString csWork = new HySString(m_csDataPath) + new HySString(m_csFileName);
         HySConfigDataHandler csDataHandler = null;

         HySFile csFile = new HySFile(csWork);
         if (csFile.Exist())
         {
            csXmlReader = new HySXmlReader(csWork);
            csConfigData = new HySConfigData();
            csDataHandler = new HySConfigDataHandler(csConfigData);
            csDataHandler.Parser(csXmlReader);
         }

         return csConfigData;
      }
   }

}
