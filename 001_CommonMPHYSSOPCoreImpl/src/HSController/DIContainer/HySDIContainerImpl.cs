/*
 * Base for DI containers; subclasses build a HySConfigDataManager wired to the given factory
 * manager.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public abstract class HySDIContainerImpl : HySDIContainer
   {
      public abstract HySConfigDataManager GetConfigDataManager(HySFactoryManager csFactoryMng);
   }  
    
}
