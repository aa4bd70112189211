/*
 * Builds the system config manager. The file name comes from the HYSSYSTEMDICON setting, the
 * reader type from HySConfigDataReaderFactory, and the maker is bound to the given factory
 * manager.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.CoreImpl.HSTools;
namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySSystemDIContainer : HySDIContainerImpl
   {
      HySString m_csFileName;
      public override HySConfigDataManager GetConfigDataManager(HySFactoryManager csFactoryMng)
      {
         m_csFileName = HySEnvInf.GetEnvInf(new HySString("HYSSYSTEMDICON"));
         // Throws NotSupportedException when the file type setting is neither xml nor csv.
         HySConfigDataReader csReader = HySConfigDataReaderFactory.CreateInstance(m_csFileName);
         HySConfigDataMaker csMaker = new HySConfigDataMaker(csFactoryMng);
         return new HySConfigDataManager(csReader, csMaker);
      }
   }   
}
