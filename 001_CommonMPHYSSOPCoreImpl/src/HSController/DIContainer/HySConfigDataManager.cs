/*
 * Ties a config reader to a factory maker. ConfigDataLoad reads the config data and keeps it,
 * CreateFactoryClassAll passes that data to the maker, and CanCreateClass checks whether a class
 * exists in the DLL of a configured entry. ConfigDataLoad has to run first, because the other two
 * use the stored data.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using System.Reflection;
using System.IO;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySConfigDataManager 
   {
      HySConfigData     m_csConfigData;      
      HySConfigDataReader   m_csDataReader;
      HySConfigDataMaker    m_csDataMaker;

      public HySConfigDataManager(HySConfigDataReader csReader, HySConfigDataMaker csMaker)
      {
         m_csDataReader = csReader;
         m_csDataMaker = csMaker;
      }
      public void ConfigDataLoad()
      {
         m_csConfigData = m_csDataReader.ConfigDataLoad();
      }
      public void CreateFactoryClassAll()
      {  
         m_csDataMaker.MakeFactoryClass(m_csConfigData);
      }
      /// <summary>
      /// csFactoryKey is a config key (package_class_dll); the dll and package come from that
      /// entry.
      /// </summary>
      public bool CanCreateClass(HySString csCreateClass, HySString csFactoryKey)
      {
         bool bCreateResult = false;
         Assembly csAssembly = null;
         Module csModule = null;
         Type csType = null;
         string csStrFactoryKey = csFactoryKey.ToString();        
         string csDllName = m_csConfigData.GetFactoryDll(csStrFactoryKey);
         string csPackage = m_csConfigData.GetFactoryPackage(csStrFactoryKey);
         string csClass = csCreateClass.ToString();
         // If the key is unknown, the DLL name is null and File.Exists returns false, so the
         // result is false.
         if (File.Exists(csDllName))
         {
            csAssembly = Assembly.LoadFrom(csDllName);
            csModule = csAssembly.GetModule(csDllName);
            // The class is sought in the entry's package and not as the entry's own class, so
            // another class in the same namespace and DLL can be tested.
            csType = csModule.GetType(csPackage + "." + csClass);
            if (csType != null)
            {
               bCreateResult = true;
            }
         }
         return bCreateResult;
      }
   }
}
