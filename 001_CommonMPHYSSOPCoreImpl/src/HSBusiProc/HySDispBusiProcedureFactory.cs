/*
 * Builds display business procedures. The constructor fixes this factory's ID, and each
 * CreateBusiProcedure call returns a new HySDispBusiProcedure tagged with the kind held in
 * m_csKindID, which EqualSimKind compares against.
 */
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSBusiProc;

namespace CommonMP.HYSSOP.CoreImpl.HSBusiProc
{
   public class HySDispBusiProcedureFactory : HySFactoryMono, HySBusiProcFactory 
   {
      protected HySObjectKind m_csKindID = HySDefine.COMMON_DISP_BUSIPROCEDURE;
      public HySDispBusiProcedureFactory()
      {
         SetFactoryID(HySDefine.FACTORY_ID_DISP_BUSIPROCEDURE);
      }
      public virtual HySKind GetSimKind()
      {
         return m_csKindID;
      }
      public virtual bool EqualSimKind(HySKind csSimKindID)
      {
         return m_csKindID.Equals(csSimKindID);
      }
      public virtual HySBusiProcedure CreateBusiProcedure()
      {
         HySBusiProcedure csBusiProc = new HySDispBusiProcedure();
         // The kind is stamped here so the caller gets a procedure that is already keyed;
         // HySBusiController.Initialize sets it again from GetSimKind, which gives the same value.
         csBusiProc.SetSimKind(GetSimKind());
         return csBusiProc;
      }
   }
}
