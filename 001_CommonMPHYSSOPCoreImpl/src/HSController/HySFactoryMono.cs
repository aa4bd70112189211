/*
 * Base for factories. It holds the factory ID and the manager handed to Init, and Term does
 * nothing by default.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController
{
   public abstract class HySFactoryMono : HySFactory 
   {
      protected HySID         m_csDataID;
      protected HySFactoryManager  m_csFactoryMng;
      public virtual void Init(HySFactoryMng csFactoryMng)
      {
         // The cast requires a HySFactoryManager.
         m_csFactoryMng = (HySFactoryManager)csFactoryMng;
      }
      public virtual void Term()
      {

      }
      public virtual void SetFactoryID(HySIdentifier csID)
      {
         m_csDataID = (HySID)csID;
      }
      public virtual HySIdentifier GetFactoryID()
      {
         return m_csDataID;
      }
      /// <summary>
      /// Throws if no ID has been set, because it calls Equals on the stored ID.
      /// </summary>
      public virtual bool EqualFactory(HySIdentifier csID)
      {
         return m_csDataID.Equals(csID);
      }
   }
}
