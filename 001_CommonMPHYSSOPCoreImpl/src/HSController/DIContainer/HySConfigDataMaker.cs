/*
 * Creates factory objects by reflection from configuration entries and registers them. For each
 * entry, in stored order, MakeFactoryClass loads the named DLL, looks up package.class in its
 * module and instantiates that type. It gives the factory an ID if it has none, files it by kind
 * into the screen set, the view-form set or the manager itself, and then calls Init with the
 * manager. A missing DLL, a missing type or a failed construction is logged, and that entry is
 * skipped.
 */
using System;


using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSController;
using System.Reflection;

using System.IO;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySConfigDataMaker : HySRoot
   {

      protected HySFactoryManager       m_csFactoryMng;

      public HySConfigDataMaker()
      {
      }
      /// <summary>
      /// The manager must be supplied through this constructor before MakeFactoryClass runs; the
      /// parameterless constructor leaves it null.
      /// </summary>
      public HySConfigDataMaker(HySFactoryManager csFactoryMng)
      {
         m_csFactoryMng = csFactoryMng;
      }

      public virtual void MakeFactoryClass(HySConfigData csConfigData)
      {
         Assembly csAssembly = null;
         Module csModule = null;
         Type csType = null;

         string csKeyName, csDllName, csFactory, csPackage ,csClass ;
         HySString csStrFactory, csStrPackage ,csStrClass;
         long lCount;
         HySID csFactoryID;
         HySFactory csFactoryClass = null;
         
         // Both sets are fetched once, before the loop, and reused for every entry.
         HySScreenFactorySet csScreenFactorySet = m_csFactoryMng.GetScreenFactorySet();
         HySViewFormFactorySet csViewFormFactorySet = m_csFactoryMng.GetViewFormFactorySet();
         for (lCount=0; lCount < csConfigData.Count ; lCount++)
         {
            csKeyName = csConfigData.GetKeyName(lCount);

            csFactory = csConfigData.GetFactoryKind(csKeyName);
            csDllName = csConfigData.GetFactoryDll(csKeyName);
            csPackage = csConfigData.GetFactoryPackage(csKeyName);
            csClass = csConfigData.GetFactoryClass(csKeyName);

            // A relative DLL name is checked against the process's current directory.
            if (File.Exists(csDllName))
            {
               csAssembly = Assembly.LoadFrom(csDllName);
               csModule = csAssembly.GetModule(csDllName);
               csType = csModule.GetType(csPackage + "." + csClass);
               if (csType != null)
               { 
                  //レフレクションによるファクトリ生成
                  csFactoryClass = null;
                  try
                  {
                     // The cast to HySFactory is inside the try, so a type that is not a factory
                     // is logged and skipped in the same way as a constructor failure.
                     csFactoryClass = (HySFactory)System.Activator.CreateInstance(csType);
                  }
                  catch
                  {
                     HySLog.LogOut(HySLog.ONLINE, "HySConfigDataMaker::MakeFactoryClass", "catch Exception CreateInstance(" + csPackage + "." + csClass + ")  DLL_NAME=" + csDllName);
                     continue;
                  }
                  if (csFactoryClass != null)
                  {
                     HySLog.LogOut(HySLog.DEBUG, "HySConfigDataMaker::MakeFactoryClass", "*** CreateInstance(" + csPackage + "." + csClass + ")");
                     csStrFactory = new HySString(csFactory);
                     csStrPackage = new HySString(csPackage);
                     csStrClass = new HySString(csClass);   
                     // A factory whose constructor already set an ID, as
                     // HySDispBusiProcedureFactory does, keeps it; otherwise a new ID is made from
                     // its kind, package and class strings.
                     if (csFactoryClass.GetFactoryID() == null)
                     {
                        csFactoryID = new HySID(csStrFactory + csStrPackage + csStrClass);
                        csFactoryClass.SetFactoryID(csFactoryID);
                     }
                     // Kinds are compared with HySString's == operator; any kind other than screen
                     // or view-form goes to the manager's general factory list.
                     if (csStrFactory == HySDefine.COMMONMP_SCREEN)
                     {
                        csScreenFactorySet.AddFactory(csFactoryClass);
                     }
                     else if (csStrFactory == HySDefine.COMMONMP_VIEWRFORM)
                     {
                        csViewFormFactorySet.AddFactory(csFactoryClass);
                     }
                     else
                     {
                        m_csFactoryMng.AddFactory(csFactoryClass);
                     }
                     // Init is called for every created factory, whichever set it was filed into,
                     // and hands it the manager.
                     csFactoryClass.Init(m_csFactoryMng);
                  }
                  else
                  {
                     HySLog.LogOut(HySLog.ONLINE, "HySConfigDataMaker::MakeFactoryClass", "Cannot CreateInstance(" + csPackage + "." + csClass + ")");
                  }

               }
               else
               {
                  HySLog.LogOut(HySLog.ONLINE, "HySConfigDataMaker::MakeFactoryClass", "Cannot be found " + csPackage + "." + csClass);
               }
            }
            else
            {
               HySLog.LogOut(HySLog.ONLINE, "HySConfigDataMaker::MakeFactoryClass", "Cannot be found " + csDllName);
            }
         }
      }
   }
}
