/*
 * Reads factory config from a Shift_JIS CSV file in the conf folder. Each non-empty line that does
 * not start with '#' is split on commas into kind, package, class and DLL, in that order, and
 * stored under the key package_class_dll. A missing file or a read error is logged, and the
 * entries read up to that point are returned, so the method never returns null.
 */
using System;
using System.IO;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySCsvFileConfigDataReader : HySConfigDataReader
   {
      string m_csFileName, m_csDataPath;
      public HySCsvFileConfigDataReader(HySString csDataPath, HySString csFileName)
      {
         m_csDataPath = csDataPath.ToString();
         m_csFileName = csFileName.ToString();
      }
      public override HySConfigData ConfigDataLoad()
      {
         HySConfigData csConfigData = new HySConfigData();
         StreamReader csDataFile = null;
         try
         {
            csDataFile = new StreamReader(m_csDataPath + m_csFileName, System.Text.Encoding.GetEncoding("Shift_JIS"));
            string inBuffer;
            // Reading goes on to the end of the file; empty lines are skipped.
            while ((inBuffer = csDataFile.ReadLine()) != null)
            {
               if (HasValue(inBuffer))
                  ReadFromList(csConfigData, inBuffer);
            }
         }
         catch (FileNotFoundException e)
         {
            HySLog.LogOut(HySLog.TRIAL_RUN, m_csFileName + "==>" + e.ToString());
         }
         catch (IOException e)
         {
            HySLog.LogOut(HySLog.TRIAL_RUN, m_csFileName + "==>" + e.ToString());
         }
         finally
         {
            // Closing in finally releases the file both after success and after the logged
            // failures.
            if (csDataFile != null)
               csDataFile.Close();
         }
         return csConfigData;
      }

      private void ReadFromList(HySConfigData csConfigData, string csLineList)
      {
         string[] csList;
         long lPos = 0;
         string csWk;
         string csFactory = null, csPackage = null, csClass = null, csDll = null;

         csList = csLineList.Split(new System.Char[] { ',' });

         // Lines beginning with '#' are comments; index 0 always exists here because empty lines
         // never reach this method.
         if (csLineList[0] != '#')
         {
            foreach (string csstr in csList)
            {
               csWk = csstr;

               // Fields after the fourth are ignored. A line with fewer than four fields leaves
               // the rest null and is still added, unlike the XML handler, which drops entries
               // that lack a class, dll or package.
               switch (lPos)
               {
                  case 0:
                     csFactory = csWk;
                     break;
                  case 1:
                     csPackage = csWk;
                     break;
                  case 2:
                     csClass = csWk;
                     break;
                  case 3:
                     csDll = csWk;
                     break;
                  default:
                     break;
               }
               lPos++;
            }

            // For example, "K,P,C,D.dll" gives the key "P_C_D.dll"; a null field adds nothing, so
            // "K,P" gives "P__".
            csWk = csPackage + "_" + csClass + "_" + csDll;
            csConfigData.AddConfigData(csWk, csFactory, csPackage, csClass, csDll);
         }
      }

      private bool HasValue(string csStr)
      {
         return (csStr != null && csStr.Length > 0);
      }
   }
}
