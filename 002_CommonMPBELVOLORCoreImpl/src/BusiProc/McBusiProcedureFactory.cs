/*
 * Builds business-procedure objects for one simulator kind: the constructor registers the factory
 * ID, and CreateBusiProcedure makes a new McBusiProcedure stamped with the kind that GetSimKind
 * returns and EqualSimKind compares against.
 */
using CommonMP;
using CommonMP.BELVOLOR.Interface;
using System;

namespace CommonMP.BELVOLOR.CoreImpl.BusiProc
{
    
	/// <summary>
	/// <code>McBusiProcedureFactory</code>
	/// </summary>
	public class McBusiProcedureFactory: 
		CommonMP.HYSSOP.CoreImpl.HSController.HySFactoryMono, 
		CommonMP.HYSSOP.Interface.HSBusiProc.HySBusiProcFactory
	{
		/// <summary>
		/// Nothing in this class reassigns it, so GetSimKind and EqualSimKind both use this kind.
		/// </summary>
		protected CommonMP.HYSSOP.CoreImpl.HSData.HySObjectKind	m_csKindID = McDefine.SIMULATOR_KIND;
		
		public McBusiProcedureFactory()
		{
			SetFactoryID(McDefine.FACTORY_ID_BUSIPROCEDURE);
		}

		#region HySBusiProcFactory 成员

		public virtual CommonMP.HYSSOP.Interface.HSData.HySKind GetSimKind()
		{
			return m_csKindID;
		}

		/// <param name="csSimKindID"></param>
		/// <returns></returns>
		public virtual bool EqualSimKind( CommonMP.HYSSOP.Interface.HSData.HySKind csSimKindID)
		{
			return m_csKindID.Equals(csSimKindID);
		}

		/// <summary>
		/// CreateBusiProcedure,
		/// </summary>
		/// <returns></returns>
		public virtual CommonMP.HYSSOP.Interface.HSBusiProc.HySBusiProcedure CreateBusiProcedure()
		{
			CommonMP.HYSSOP.Interface.HSBusiProc.HySBusiProcedure		fnc_HSBP = new McBusiProcedure();
			// GetSimKind is virtual, so a subclass override changes the kind stamped here.
			fnc_HSBP.SetSimKind(GetSimKind());

			return fnc_HSBP;
		}

		#endregion
	}
}
