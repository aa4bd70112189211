/*
 * Chooses a config reader by the DICON_FILETYPE setting read through HySEnvInf. The value "xml"
 * gives an XML reader and "csv" gives a CSV reader; both read the given file from the conf folder
 * under the home directory. Any other value throws NotSupportedException.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySConfigDataReaderFactory    
   {
      private static HySString FILETYPE_CSV = new HySString("csv");
      private static HySString FILETYPE_XML = new HySString("xml");

      /// <summary>
      /// The home directory and this string are joined, and the file name is later appended
      /// directly after the trailing backslash.
      /// </summary>
      private static HySString DATA_PATH = new HySString(@"\conf\");

      public static HySConfigDataReader CreateInstance(HySString csFileName)
      {  
         HySString csDataPath = null;
         HySString csFileType = null;

         csDataPath = HySEnvInf.GetHomeDirectory() + DATA_PATH;
         csFileType = HySEnvInf.GetEnvInf(new HySString("DICON_FILETYPE"));

         if (FILETYPE_XML.Equal(csFileType))
         {
            return new HySXmlFileConfigDataReader(csDataPath, csFileName);
         }
         else if (FILETYPE_CSV.Equal(csFileType))
         {
            return new HySCsvFileConfigDataReader(csDataPath, csFileName);
         }
         else
         {
            throw new System.NotSupportedException("未知の形式です" + csFileType);
         }
      }
   }
}
