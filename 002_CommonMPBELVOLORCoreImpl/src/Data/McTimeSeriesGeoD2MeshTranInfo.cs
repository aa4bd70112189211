/*
 * Holds a time-ordered series of two-dimensional geographic mesh records that carry data over a
 * connection. Each record is a grid of longitude by latitude cells with several values per cell.
 * Records come from and go back to a shared pool keyed by mesh kind and sizes, which Init
 * registers. AddData sends the oldest record back to the pool once m_lMaxDataNum records are held.
 * CopyInfo and LastDataCopy copy records from another mesh series into fresh pooled records;
 * LastDataCopy falls back to a full copy when the mesh sizes differ. Connection, receive and send
 * data sit in a common-info object, and a version string is checked after deserialization.
 */
using System;
using System.Runtime.Serialization;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Controller;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
	/// <summary>
	/// Serializable, and implements IDeserializationCallback so PostDeserialize runs once the
	/// object graph is restored.
	/// </summary>
	[Serializable]
	public class McTimeSeriesGeoD2MeshTranInfo: HySGeoDim2MeshSerialData, 
	                                            McTranInfo,
	                                            McTranInfoIFCellType,
	                                            McTranInfoIFTimeSeriesType,
	                                            McTranInfoIFGeoType,
	                                            HySVersionManagement,
	                                            IDeserializationCallback
	{
		/// <summary>
		/// This is the pool key for this series' records; Init rebuilds it and CopyInfo copies it
		/// from a source series.
		/// </summary>
		protected HySObjectKind	          m_csRecordKind;
		protected McTranInfoCommon        m_csCommonInfo = new McTranInfoCommon();
		/// <summary>
		/// Every constructor sets this to the current version; after deserialization it holds the
		/// stored value until PostDeserialize compares and resets it.
		/// </summary>
		private string m_sDecodedVersion;

		protected void Init(HySGeoMesh.MESH_DATA_KIND lKind, 
		                    long lLonDim, 
		                    long lLatDim, 
		                    long lCellDataDim)
		{
			// Init starts a new, empty record list, so any records held before are no longer part
			// of the series.
			m_csDataList = new HySDataLinkedList();
			// The name combines kind, latitude count, longitude count and values per cell, in that
			// order. For example, MESH_ONLY with 30 longitude cells, 20 latitude cells and 2
			// values gives the suffix "(MESH_ONLY)[20,30,2]".
			HySString csName = new HySString(String.Format("{0}({1})[{2},{3},{4}]",
            typeof(McGeoDim2MeshTranInfo).FullName,
            lKind,
            lLatDim,
            lLonDim,
            lCellDataDim));
            m_csRecordKind = new HySObjectKind(csName);
			McTranInfoDataPool.RegisterDataType(m_csRecordKind, new McGeoDim2MeshTranInfo(lKind,
			                                                                               lLonDim,
			                                                                               lLatDim,
			                                                                               lCellDataDim,false));
		}

        /// <summary>
        /// Used only by Clone. It passes minimal sizes that CopyInfo then overwrites, and it does
        /// not call Init, so m_csRecordKind stays null until CopyInfo sets it.
        /// </summary>
        private McTimeSeriesGeoD2MeshTranInfo()
			:base(HySGeoMesh.MESH_DATA_KIND.MESH_ONLY,
			      1,
			      1,
			      1)
		{
			SetNowVersion();
		}

        public McTimeSeriesGeoD2MeshTranInfo(McPropertyInfoRoot csPropertyInfo)
			:base(((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetKind(),
			      ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLonDim(),
			      ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLatDim(),
			      ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetDimInMesh())
		{
			// Values per cell start as the property's in-mesh count. If a send pattern exists, its
			// value count replaces that count; the pattern's GetDimension writes only the last
			// argument.
			long lCellDataDim = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetDimInMesh();
			McTranInfoPattern csSendPattern 
			= ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetSendTranInfoPattern() as McTranInfoPattern;
			if(csSendPattern != null)
			{
				long lWorkLon = 0;
				long lWorkLat = 0;
				long lWorkAlt = 0;
				csSendPattern.GetDimension(ref lWorkLon,
				                           ref lWorkLat,
				                           ref lWorkAlt,
				                           ref lCellDataDim);
			}
			// The pool kind is registered with the possibly replaced value count, while the base
			// constructor was given the property's own count.
			Init(((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetKind(),
			     ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLonDim(),
			     ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLatDim(),
			     lCellDataDim);
			m_lMaxDataNum = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetMaxRecordDataNum();
			SetCellIDMngData(((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetCellIDMngData() as HySCellIDManageData);
			// The receive data is created from the property and linked back to this series.
			m_csCommonInfo.CreateMcReceiveCellData((McGeoMeshTranInfoPropertyInfo)csPropertyInfo);
			m_csCommonInfo.GetReceiveCellData().SetTranInfo(this);
			SetNowVersion();
		}

        protected McTimeSeriesGeoD2MeshTranInfo(HySGeoMesh.MESH_DATA_KIND lKind,
		                              long lLonDim,
		                              long lLatDim,
		                              long lCellDataDim,
				                      long lMaxDataNum)
			:base(lKind,
			      lLonDim,
			      lLatDim,
			      lCellDataDim)
		{
			// Init registers the pool kind before the hold limit is stored; Clone-like
			// construction relies on both.
			Init(lKind,
			     lLonDim,
			     lLatDim,
			     lCellDataDim);
			m_lMaxDataNum = lMaxDataNum;
			SetNowVersion();
		}

        public McGeoDim2MeshTranInfo NewRecord()
        {
			// The cast throws if the pool returns a record of another type for this kind.
			return (McGeoDim2MeshTranInfo)McTranInfoDataPool.GetNewData(m_csRecordKind);
        }

        public override HySTimeRecordIF CreateNewRecord()
        {
            return NewRecord();
        }

        public override void AddData(HySTimeRecordIF csAddRecord)
        {
            // The record must be a McGeoDim2MeshTranInfo, because its last time becomes the
            // series' last time below.
            McGeoDim2MeshTranInfo csInterMeshGeoRecord = csAddRecord as McGeoDim2MeshTranInfo;
            long lCount = GetCount();
            // When full, the oldest record at index 0 is removed and returned to the pool before
            // the new one is appended. With a limit of 3 and 3 held, the count stays 3. New
            // records are always appended at the end, with no time-order check.
            if (lCount >= m_lMaxDataNum)
            {
				McGeoDim2MeshTranInfo csTrashData = (McGeoDim2MeshTranInfo)m_csDataList.RemoveData(0);
                McTranInfoDataPool.TrashData(m_csRecordKind, csTrashData);
            }

            m_csDataList.AddLast(csInterMeshGeoRecord);
			// The series' last time follows the most recently appended record.
			m_csLastTime = csInterMeshGeoRecord.GetLastTime();
        }

        /// <summary>
        /// The typed wrappers that follow cast the base results to the mesh record type, so a
        /// record of another type in the list throws InvalidCastException.
        /// </summary>
        public void AddRecord(McGeoDim2MeshTranInfo csRecord)
        {
            AddData(csRecord);
        }

        public McGeoDim2MeshTranInfo RemoveLastData()
        {
            return (McGeoDim2MeshTranInfo)base.RemoveLastData();
        }

        public McGeoDim2MeshTranInfo GetCursorData()
        {
            return (McGeoDim2MeshTranInfo)base.GetCursorData();
        }

        public McGeoDim2MeshTranInfo GetLastData()
        {
            return (McGeoDim2MeshTranInfo)base.GetLastData();
        }

        public McGeoDim2MeshTranInfo GetData(long lOrderNum)
        {
            return (McGeoDim2MeshTranInfo)base.GetData(lOrderNum);
        }

        public override void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
        {
            base.SetCellDataCharacteristic(csCellChara);
            m_csCommonInfo.SetCellDataCharacteristic(csCellChara);
        }

        public virtual bool SameKind(McTranInfo csTranInfo)
        {
            bool bRet = false;
			// Null and other types are not the same kind; subclasses are.
			if(csTranInfo != null)
			{
				if(csTranInfo is McTimeSeriesGeoD2MeshTranInfo)
            	{
                	bRet = true;
            	}
			}
            return bRet;
        }

        public virtual void ResetData()
        {
            Clear();
        }

		public virtual McTranInfo Clone()
		{
			// A blank instance made by the private constructor receives everything through
			// CopyInfo.
			McTimeSeriesGeoD2MeshTranInfo csOrgInfo = new McTimeSeriesGeoD2MeshTranInfo();
			csOrgInfo.CopyInfo(this);
			return csOrgInfo;
		}

        public virtual bool CopyInfo(McTranInfo csOrgInfo)
        {
			McTimeSeriesGeoD2MeshTranInfo csOrgGeo 
			= csOrgInfo as McTimeSeriesGeoD2MeshTranInfo;
            if(csOrgGeo == null)
            {
                return false;
            }
			// The pool key is copied from the source's string, so new records use the source's
			// pool entry without registering it again.
			this.m_csRecordKind = new HySObjectKind(csOrgGeo.m_csRecordKind.GetString());
			m_lMaxDataNum = csOrgGeo.m_lMaxDataNum;
			m_lMeshKind = csOrgGeo.m_lMeshKind;
			m_lLonDim = csOrgGeo.m_lLonDim;
			m_lLatDim = csOrgGeo.m_lLatDim;
			m_lCellDataDim = csOrgGeo.m_lCellDataDim;

			McGeoDim2MeshTranInfo csOrgRecord = null;
			McGeoDim2MeshTranInfo csRecord = null;
			long lCount = csOrgGeo.GetCount();
			HySDataLinkedList csDataList = csOrgGeo.m_csDataList;
			// Clear runs before copying, so the held records are replaced rather than added to.
			Clear();
			for(long i=0; i<lCount; i++)
			{
				csOrgRecord = (McGeoDim2MeshTranInfo)csDataList.GetData(i);
				// Each source record is copied into a fresh pooled record; AddRecord drops the
				// oldest if the source held more than the copied limit.
				csRecord = this.NewRecord();
                csRecord.CopyData(csOrgRecord);
				AddRecord(csRecord);
			}
			// The common info is copied after the records.
			m_csCommonInfo.CopyInfo(csOrgGeo.m_csCommonInfo);
            return true;
		}

        public virtual bool LastDataCopy(McTranInfo csOrgInfo)
        {
			bool bRet = false;
			// A direct cast is used, so an object of another type throws InvalidCastException;
			// only null reaches the false return.
			McTimeSeriesGeoD2MeshTranInfo csOrgGeo = (McTimeSeriesGeoD2MeshTranInfo)csOrgInfo;
            if(csOrgGeo == null)
            {
                return false;
            }

			// Only longitude and latitude counts are compared; if either differs, everything is
			// replaced through CopyInfo.
			if((m_lLonDim != csOrgGeo.m_lLonDim) ||
			   (m_lLatDim != csOrgGeo.m_lLatDim) )
			{
                 bRet = CopyInfo(csOrgGeo);
			}
			else
			{
                bRet = true;
				McGeoDim2MeshTranInfo csSGOrgGeoDataWork = null;
				// SetCursorPlus returns how many source records come after this series' last time
				// and places the source cursor on the first of them. The loop then walks forward,
				// which moves the source's cursor.
				long lCount = csOrgGeo.SetCursorPlus(GetLastTime());
				for(long i=0; i<lCount; i++)
				{
					csSGOrgGeoDataWork = csOrgGeo.GetCursorData();
					McGeoDim2MeshTranInfo csRecord = NewRecord();
					// Each source record is copied into a fresh pooled record, and AddData may
					// trash the oldest held record.
					csRecord.CopyInfo(csSGOrgGeoDataWork);
                    AddData(csRecord);
					csOrgGeo.MoveCursorNext();
				}
			}
            return bRet;
        }

		public virtual void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran)
		{
			McTimeSeriesGeoD2MeshTranInfo csOrgGeoInfo = csOrgTran as McTimeSeriesGeoD2MeshTranInfo;
			if(csOrgGeoInfo != null)
			{
				// The common info is replaced by a clone of the source's, not merged.
				m_csCommonInfo = csOrgGeoInfo.GetCommonInf().Clone() as McTranInfoCommon;
			}
		}

        public virtual void SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
			McGeoMeshTranInfoPropertyInfo csGeoProti = csPropertyInfo as McGeoMeshTranInfoPropertyInfo;
			if (csGeoProti == null)
			{
				return;
			}

			McTranInfoPattern csRecvPattern 
			= csGeoProti.GetReceiveTranInfoPattern() as McTranInfoPattern;
			// The current receive data is fetched first, so it is reused when the property has no
			// receive pattern.
			McReceiveCellData csRecvPatternCellData 
			= m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
			if(csRecvPattern != null)
			{
				m_csCommonInfo.CreateMcReceiveCellData(csGeoProti);
				csRecvPatternCellData = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
				// The interpolation type is set on both the new receive data and the common info.
				csRecvPatternCellData.SetInterpolateType(csRecvPattern.GetInterpolateType());
                m_csCommonInfo.SetInterpolateType(csRecvPattern.GetInterpolateType());
			}
			csRecvPatternCellData.SetCellDataGetter(csGeoProti.GetCellDataGetter());
			csRecvPatternCellData.SetTranInfo(this);

			McTranInfoPattern csSendPattern 
			= csGeoProti.GetSendTranInfoPattern() as McTranInfoPattern;
			if(csSendPattern != null)
			{
				// The characteristic is assigned directly rather than through
				// SetCellDataCharacteristic, so the common info's characteristic is not updated
				// here.
				m_csCellDataKind = csSendPattern.GetCellDataCharacteristic();
				m_csCommonInfo.CreateSendCellData(csGeoProti);
                McSendCellData csSendPatternCellData 
                = m_csCommonInfo.GetSendCellData() as McSendCellData;
                csSendPatternCellData.SetTranInfoPattern(csSendPattern);
                csSendPatternCellData.SetID(csSendPattern.GetPatternID());
                csSendPatternCellData.SetTranInfo(this);
				long lWorkLon = 0;
                long lWorkLat = 0;
                long lWorkAlt = 0;
                long lWorkCell = 0;
                // Only the value count from the send pattern is used; the other dimension outputs
                // stay 0.
                csSendPattern.GetDimension(ref lWorkLon,
                                       ref lWorkLat,
                                       ref lWorkAlt,
                                       ref lWorkCell);
				long lLatDim = csGeoProti.GetLatDim();
				long lLonDim = csGeoProti.GetLonDim();
				HySGeoMesh.MESH_DATA_KIND eKind = csGeoProti.GetKind();
				// Init re-registers the pool kind with the new value count and starts an empty
				// record list.
				Init(eKind,lLonDim, lLatDim, lWorkCell);
			}
			// The cell ID data is stored directly in the field, so it is null if the property's
			// object is not a HySCellIDManageData.
			m_csCellIDMngData = csGeoProti.GetCellIDMngData() as HySCellIDManageData;
			// Sets how many records the series may hold from now on.
			SetMaxHoldDataNum(csGeoProti.GetMaxRecordDataNum());
		}

        public virtual void SetOnlineProperty(McPropertyInfoRoot csPropertyInfo)
        {
		}

		public virtual McTranCommonCellDataIF GetCommonInf()
		{
			return m_csCommonInfo;
		}

        public virtual HySID GetConnectionID()
        {
			return m_csCommonInfo.GetConnectionID();
        }

        public virtual HySString GetConnectionName()
        {
			return m_csCommonInfo.GetConnectionName();
        }

        public virtual HySID GetUpperElementID()
        {
			return m_csCommonInfo.GetUpperElementID();
        }

        public virtual HySID GetLowerElementID()
        {
			return m_csCommonInfo.GetLowerElementID();
        }

        public virtual McElement GetUpperElement()
        {
			return m_csCommonInfo.GetUpperElement();
        }

        public virtual McElement GetLowerElement()
        {
			return m_csCommonInfo.GetLowerElement();
        }

		/// <summary>
		/// Interpolation is read and written on the common info, not stored in this series.
		/// </summary>
		public virtual void SetInterpolateType(HySDefine.InterpolateType eInterpolateType)
		{
			m_csCommonInfo.SetInterpolateType(eInterpolateType);
		}

		public virtual HySDefine.InterpolateType GetInterpolateType()
		{
			return m_csCommonInfo.GetInterpolateType();
		}

        public virtual McReceiveCellDataIF GetReceiveCellData()
        {
			return m_csCommonInfo.GetReceiveCellData();
        }

        public virtual McSendCellDataIF GetSendCellData()
        {
			return m_csCommonInfo.GetSendCellData();
        }

		/// <summary>
		/// The mesh is always two-dimensional: altitude is 0 and the return value is the dimension
		/// count 2.
		/// </summary>
		public virtual long GetDimension(ref long lLon, ref long lLat , ref long lAlt )
		{
			lLon = GetLonDimension();
			lLat = GetLatDimension();
			lAlt = 0;
			return 2;
		}

        public virtual HySCellArray GetLastCellArrayData()
        {
			// Returns the last cell array of the newest record, or null when there is no last
			// record.
			McGeoDim2MeshTranInfo csGeoMeshGeoDim3SerialData = GetLastData();
            if (csGeoMeshGeoDim3SerialData != null)
            {
                return csGeoMeshGeoDim3SerialData.GetLastCellArrayData();
            }
            return null;
        }

		public virtual HySObjectKind GetTranInfoKind()
		{
			return McTranInfoDefine.D2_GIS_MESH_SERIAL;
		}

        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        public string GetNowVersion()
        {
            // This is the version written by this class; PostDeserialize compares the stored value
            // with it.
            return "1.00";
        }

        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

		public void PostDeserialize()
		{
			// The base restores its own state first.
			base.PostDeserialize();
			// A missing or different stored version ends up set to the current one.
			if(GetDecodedVersion() != GetNowVersion())
			{
				string sDecodedVersion = GetDecodedVersion();
				if(sDecodedVersion == null)
				{
				}
				else if(sDecodedVersion == "1.00")
				{
				}

				SetNowVersion();
			}
		}

        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            PostDeserialize();
        }
	}
}
