/*
 * Base for config readers; each subclass implements ConfigDataLoad to return the loaded entries.
 */
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public abstract class HySConfigDataReader : HySRoot
   {
      public abstract HySConfigData ConfigDataLoad();
   }      
   
}
