/*
 * Holds FileInputBasic's settings (file path, margin, origin date) and its replay state, the
 * pending record list and the time of the last sent record. InputBasicRecord is one time/value
 * pair from the file. Clone and CopyInfo copy every field, but share the record list.
 */
using System;
using System.Collections.Generic;

using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace PridaVia
{
	[Serializable]
	public class FileInputBasicInfo : McCalInfo
	{
		#region メソッド
		public override McCalInfo Clone()
		{
			FileInputBasicInfo csClone = new FileInputBasicInfo();
			csClone.CopyInfo(this);

			return csClone;
		}

		public override bool CopyInfo(McCalInfo csOrgInfo)
		{
			FileInputBasicInfo csOrg = (FileInputBasicInfo)csOrgInfo;

			m_csReadFileNameWithPath = (string)csOrg.m_csReadFileNameWithPath.Clone();
			// The list is shared by reference, so records consumed through one copy also disappear
			// from the other.
			m_csDataList = csOrg.m_csDataList;
			m_dMarginTime = csOrg.m_dMarginTime;
			m_csOriginTime = csOrg.m_csOriginTime.Clone();
			m_lOriginYear = csOrg.m_lOriginYear;
			m_lOriginMonth = csOrg.m_lOriginMonth;
			m_lOriginDay = csOrg.m_lOriginDay;
			
			// Clone copies the last-sent time, so later sends through one copy do not move the
			// other's.
			m_csLastOutTime = csOrg.m_csLastOutTime.Clone();
			// Nothing sets m_csFileTime, so a null one is copied as null.
			m_csFileTime = (csOrg.m_csFileTime == null) ? null : csOrg.m_csFileTime.Clone();

			return true;
		}
		#endregion

		#region フィールド
		public string m_csReadFileNameWithPath;
		public LinkedList<InputBasicRecord> m_csDataList;
		public double m_dMarginTime;
		public HySTime m_csOriginTime;
		public long m_lOriginYear;
		public long m_lOriginMonth;
		public long m_lOriginDay;
		
		/// <summary>
		/// Time of the most recent record sent; DataFusion compares it with the simulation time.
		/// </summary>
		public HySTime m_csLastOutTime;
		public HySTime m_csFileTime;
		#endregion
	}

	[Serializable]
	public class InputBasicRecord : HySDataRoot
	{
		/// <summary>
		/// Absolute time of the sample, that is, origin seconds plus the file's time value.
		/// </summary>
		public HySTime m_csTime = null;
		public double m_dDT = 0.0;
	}

}
