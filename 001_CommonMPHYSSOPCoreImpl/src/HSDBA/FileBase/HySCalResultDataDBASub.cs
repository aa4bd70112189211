/*
 * Adapts the shared file-based store to calculation-result records kept under one base folder. The
 * overrides return this class's fixed file names and the folder given to the constructor.
 * PrepareQuery extends the base query set-up with one comparer for each key-info field that the
 * query names. AdditionalDuplicateCheck rejects a record whose calc-result ID and sequence number
 * both equal those of a listed record. The sub-folder helpers turn query values into ID wildcard
 * patterns with HySFileRecordIDUtility and collect the names of matching folders directly under
 * the base folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;


namespace CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase
{

/// <summary>
/// Instances differ only in the base folder passed to the constructor; every file name comes from
/// the constants below, so two instances on the same folder use the same files.
/// </summary>
public class HySCalResultDataDBASub : HySCommonFileDBA
{
	/// <summary>
	/// Used as the source name in the log entries this class writes.
	/// </summary>
	private const string m_csMyClassName = "HySCalResultDataDBASub";
	
	public const string DATAFILE_PREFIX			= "CRes_";
	public const string DATAFILE_EXTENSION			= ".dat";
	public const string METADATALIST_FILENAME		= "CalResultData.mng";
	public const string TMP_METADATALIST_FILENAME	= "TmpCalResultData.mng";
	/// <summary>
	/// Derived by appending ".txt", giving "CalResultData.mng.txt".
	/// </summary>
	public const string METADATALIST_DUMP_FILENAME	= METADATALIST_FILENAME + ".txt";
	
	/// <summary>
	/// Root folder of this store, set once in the constructor and never changed; it is returned as
	/// the base path and is the top folder for every sub-folder search.
	/// </summary>
	private string m_csDBPath;
	
	//================================
	// constructors
	//================================
	
	// construct an instance with default-constructor is prohibited.
	private HySCalResultDataDBASub() {}
	
	// constructor
	public HySCalResultDataDBASub(string csDBPath)
	{
		// The path is stored as given, without checks.
		m_csDBPath = csDBPath;
	}
	
	//================================
	// overriden methods
	//================================
	
	// override
	protected override string GetDataFileExtension()
	{
		return DATAFILE_EXTENSION;
	}
	
	// override
	protected override string GetDataFilePrefix()
	{
		return DATAFILE_PREFIX;
	}
	
	// override
	protected override string GetMetaDataListFileName()
	{
		return METADATALIST_FILENAME;
	}
	
	// override
	protected override string GetTmpMetaDataListFileName()
	{
		return TMP_METADATALIST_FILENAME;
	}
	
	// override
	protected override string GetMetaDataListDumpFileName()
	{
		return METADATALIST_DUMP_FILENAME;
	}
	
	// override
	protected override string GetDBBasePath()
	{
		return m_csDBPath;
	}
	
	// override
	protected override void PrepareQuery(HySQueryCtlData csQueryCtlData, ref List<HySDBAFieldComparer> csComparerList)
	{
		// pre-implementation of super
		base.PrepareQuery(csQueryCtlData, ref csComparerList);
		
		// add operation(s) for queries of key-info
		HySQueryEntryData csQueryEntryData;
		
		//// Project-Name
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.PROJECT_NAME)) != null )
		{
			// Each block adds a comparer only when the query has an entry for that field, so
			// absent fields add no condition. The lambda reads the field through
			// GetKeyInfoFieldValue from whichever record it is given, and gets null for a record
			// with no key info. The comparers added by the base call come first in the list.
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.PROJECT_NAME,csStockData) ));
		}
		
		//// Manager-Name
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.MANAGER_NAME)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.MANAGER_NAME,csStockData) ));
		}
		
		//// Model-Type
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.MODEL_TYPE)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.MODEL_TYPE,csStockData) ));
		}
		
		//// Model-Target
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.MODEL_TARGET)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.MODEL_TARGET,csStockData) ));
		}
		
		//// Model-CalcType
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.MODEL_CALC_TYPE)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.MODEL_CALC_TYPE,csStockData) ));
		}
		
		//// Model-Subject
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.MODEL_SUBJECT)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.MODEL_SUBJECT,csStockData) ));
		}
		
		//// Model-Situation
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.MODEL_SITUATION)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.MODEL_SITUATION,csStockData) ));
		}
		
		//// Calc-ExecDate
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.CALC_EXEC_DATE)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.CALC_EXEC_DATE,csStockData) ));
		}
		
		//// Element-ID
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.ELEMENT_ID)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.ELEMENT_ID,csStockData) ));
		}
		
		//// Calc-Result-ID
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultMetaKeyDefines.CALC_RESULT_ID)) != null )
		{
			// This field is looked up by its HySCalResultMetaKeyDefines name, which serves both as
			// the query field name and as the key-info key.
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultMetaKeyDefines.CALC_RESULT_ID,csStockData) ));
		}
		
		//// Element-Name
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.ELEMENT_NAME)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.ELEMENT_NAME,csStockData) ));
		}
		
		//// Data-Type
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.DATA_TYPE)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.DATA_TYPE,csStockData) ));
		}
		
		//// Data-Dim1
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.DATA_DIM1)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.DATA_DIM1,csStockData) ));
		}
		
		//// Data-Dim2
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.DATA_DIM2)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.DATA_DIM2,csStockData) ));
		}
		
		//// Data-Dim3
		
		if ( (csQueryEntryData = csQueryCtlData.GetQueryEntryData(HySCalResultDataQueryFieldNames.DATA_DIM3)) != null )
		{
			csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
					(csStockData) => GetKeyInfoFieldValue(HySCalResultDataQueryFieldNames.DATA_DIM3,csStockData) ));
		}
		
	}
	
	//// additional duplicate check - return true to accept inserted ....
	
	// override
	protected override bool AdditionalDuplicateCheck(HySStockMetaDataList csMetaDataList, HySStockData csStockData)
	{
			HySDataHashTable	csKeyInfo;
			long lKeyInfoExistFlag = 0;
			// Both values are read by key and cast, so a value of another type stored under these
			// keys throws InvalidCastException.
			csKeyInfo = csStockData.GetKeyInfo(ref lKeyInfoExistFlag);
		
			HySID				calc_result_id = (HySID)csKeyInfo.GetObject(HySCalResultMetaKeyDefines.CALC_RESULT_ID);
			HySLong				calc_result_seqno = (HySLong)csKeyInfo.GetObject(HySCalResultMetaKeyDefines.CALC_RESULT_SEQNO);
		
			// A record without a sequence number is accepted at once, without scanning the list.
			if (calc_result_seqno == null)	return true;										// new-data
		
			// Linear scan whose cost grows with the number of listed records; the first match ends
			// the check.
			foreach (HySStockMetaData csMetaData in csMetaDataList)
			{
				HySStockData	csStockData_meta = csMetaData.GetStockData();
				HySDataHashTable	csKeyInfo_meta = csStockData_meta.GetKeyInfo(ref lKeyInfoExistFlag);
		
				HySID			calc_result_id_meta = (HySID)csKeyInfo_meta.GetObject(HySCalResultMetaKeyDefines.CALC_RESULT_ID);
				HySLong			calc_result_seqno_meta = (HySLong)csKeyInfo_meta.GetObject(HySCalResultMetaKeyDefines.CALC_RESULT_SEQNO);
		
				// Both parts must match: the same result ID with a different sequence number or none,
				// or a different ID with the same number, is accepted.
				if (calc_result_id_meta.Equals(calc_result_id) && calc_result_seqno_meta != null && calc_result_seqno_meta.m_lValue == calc_result_seqno.m_lValue)
				{
					// Logs both values before rejecting, so the clashing ID and number can be
					// found in the log.
					HySDBALog.WriteOnline(m_csMyClassName, "AdditionalDuplicateCheck", "data duplicate",
						"calc-result-id", calc_result_id, "seq-no", calc_result_seqno);
		
					return false;
				}
		
			}
		
			// Reached when no listed record matches, which includes an empty list.
			return true;
		
	}
	
	
	// <csFieldName> must be valid
	// <csStockData> must be valid
	private static HySDataRoot GetKeyInfoFieldValue(HySString csFieldName, HySStockData csStockData)
	{
		// Reads one key-info value by field name. GetKeyInfo sets the flag, and a flag of zero or
		// less gives null without any table lookup.
		long lKeyInfoExistFlag = 0;
		HySDataHashTable csKeyInfo = csStockData.GetKeyInfo(ref lKeyInfoExistFlag);
		if (lKeyInfoExistFlag > 0)
		{
			return csKeyInfo[csFieldName];
		}
		else
		{
			return null;
		}
	}
	
	
	
	// get sub-folder-list string-array from query
	// [in] <csQuery> is valid
	// [out] <csSubFolderPaths>
	private bool GetSubFolderListFromQuery(HySQueryCtlData csQuery, out string[] csSubFolderPaths)
	{
		// The out array stays null whenever the method returns false, so callers must check the
		// result first. Values from the two query fields become the two parts of folder-name
		// patterns, and every pair of part values is searched.
		csSubFolderPaths = null;
		
		List<string>		csProjectNameList	= new List<string>();
		List<string>		csElementIDList		= new List<string>();
		
		//// Project-Name
		
		HySQueryEntryData csQueryEntryData = csQuery.GetQueryEntryData(HySQueryFieldNames.DATA_KIND);
		
		// Kind values from the DATA_KIND entry become the first pattern part, as the enum names
		// that ToString gives.
		if ( csQueryEntryData != null )
		{
			// NOT adds no value, so it acts like an absent entry and the part falls back to the
			// wildcard below.
			HySQueryCompareMode	enSearchFieldCompareMode = csQueryEntryData.GetCompareMode();
		
			// EQUALS supplies a single value and IN an array; a value of another type would throw
			// on the cast.
			if (enSearchFieldCompareMode == HySQueryCompareMode.EQUALS)
			{
				HySObjectKind	enSearchFieldHySObjectKindValue = (HySObjectKind)csQueryEntryData.GetValueToCompare();
				csProjectNameList.Add ( enSearchFieldHySObjectKindValue.ToString() );
			}
			else if (enSearchFieldCompareMode == HySQueryCompareMode.IN)
			{
				HySObjectKind[]	enSearchFieldHySObjectKindValueArray = (HySObjectKind[])csQueryEntryData.GetValueToCompare();
				
				foreach (HySObjectKind enItem in enSearchFieldHySObjectKindValueArray)
				{
					csProjectNameList.Add (enItem.ToString() );
				}
			}
			else if (enSearchFieldCompareMode == HySQueryCompareMode.NOT)
			{
				// do nothing
			}
			else
			{
				// Modes other than EQUALS, IN and NOT cannot be turned into folder patterns, so
				// the search is logged and refused.
				HySDBALog.WriteOnline(m_csMyClassName, "GetSubFolderListFromQuery", "unsupported query",
					"FieldName", csQueryEntryData.GetFieldName(), "CompareMode", csQueryEntryData.GetCompareMode() );
		
				return false;
			}
			
		}
		
		
		//// Element-ID
		
		csQueryEntryData = csQuery.GetQueryEntryData(HySCalResultDataQueryFieldNames.ELEMENT_ID);
		
		// The element ID entry follows the same mode rules and becomes the second pattern part.
		if ( csQueryEntryData != null )
		{
			HySQueryCompareMode enSearchFieldCompareMode = csQueryEntryData.GetCompareMode();
		
			if (enSearchFieldCompareMode == HySQueryCompareMode.EQUALS)
			{
				HySID	enSearchFieldHySIdValue = (HySID)csQueryEntryData.GetValueToCompare();
				csElementIDList.Add ( enSearchFieldHySIdValue.ToString() );
			}
			else if (enSearchFieldCompareMode == HySQueryCompareMode.IN)
			{
				HySID[]	enSearchFieldHySIdArray = (HySID[])csQueryEntryData.GetValueToCompare();
				
				foreach (HySID enItem in enSearchFieldHySIdArray)
				{
					csElementIDList.Add (enItem.ToString() );
				}
			}
			else if (enSearchFieldCompareMode == HySQueryCompareMode.NOT)
			{
				// do nothing
			}
			else
			{
				HySDBALog.WriteOnline(m_csMyClassName, "GetSubFolderListFromQuery", "unsupported query",
					"FieldName", csQueryEntryData.GetFieldName(), "CompareMode", csQueryEntryData.GetCompareMode() );
		
				return false;
			}
		}
		
		//// add wild-card
		if (csProjectNameList.Count == 0)
		{
			// CreateIDWildCardPattern turns an empty string into "*", so a field with no usable
			// value matches any text in its part of the folder name.
			csProjectNameList.Add("");
		}
		
		if (csElementIDList.Count == 0)
		{
			csElementIDList.Add("");
		}
		
		//// get sub-folders
		
		DirectoryInfo		csTopDirectoryInfo	= new DirectoryInfo(m_csDBPath);
		// Keyed by folder name, so a folder matched by more than one pattern is listed only once.
		Dictionary<string, string>	csPathHash			= new Dictionary<string, string>();
		
		foreach (string csProjectNamePattern in csProjectNameList)
		{
			foreach (string csElementIDPattern in csElementIDList)
			{
				// Example: kind values X and Y with no element ID give the patterns "X_*" and
				// "Y_*", and each is searched only directly under the base folder.
				string	csPathString	= HySFileRecordIDUtility.CreateIDWildCardPattern(csProjectNamePattern,csElementIDPattern);
				DirectoryInfo[]	csDirectoryInfoArray	= csTopDirectoryInfo.GetDirectories(csPathString,SearchOption.TopDirectoryOnly);
		
				foreach (DirectoryInfo csDirectoryInfo in csDirectoryInfoArray)
				{
					// Only the folder name is kept, not the full path.
					string	csDirectoryName	= csDirectoryInfo.Name;
		
					if ( ! csPathHash.ContainsKey(csDirectoryName) )
					{
						csPathHash.Add(csDirectoryName,csDirectoryName);
					}
		
				}
		
			}
		
		}
		
		//// copy to string array
		csSubFolderPaths = new string[csPathHash.Count];
		
		// The array is filled in the dictionary's enumeration order, so callers should not expect
		// any sorting.
		int iOffset = 0;
		foreach (string csFolderPath in csPathHash.Keys)
		{
			csSubFolderPaths[iOffset++] = csFolderPath;
		}
		
		// An empty array with true means the query was usable but no folder matched.
		return true;
		
	}
	
	
	// get all sub-folder string-array
	private string[]	GetAllSubFolderPath()
	{
		// Lists the names of every folder directly under the base folder, with no pattern filter;
		// deeper folders are not included.
		List<string>		csActualSubFolderPath = new List<string>();
		DirectoryInfo		csTopDirectoryInfo	= new DirectoryInfo(m_csDBPath);
		DirectoryInfo[]		csSubDirectories		= csTopDirectoryInfo.GetDirectories("*",SearchOption.TopDirectoryOnly);
		
		foreach (DirectoryInfo csDirectoryInfo in csSubDirectories)
		{
			csActualSubFolderPath.Add(csDirectoryInfo.Name);
		}
		
		return csActualSubFolderPath.ToArray();
	}
	
	
}

}
