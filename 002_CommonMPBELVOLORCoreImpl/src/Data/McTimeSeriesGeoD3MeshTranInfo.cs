/*
 * Keeps a bounded time series of three-dimensional geographic mesh records (McGeoDim3MeshTranInfo)
 * for passing data between elements. Init names a record kind from the mesh shape and registers a
 * prototype record with McTranInfoDataPool. NewRecord draws records from that pool, and once the
 * series holds m_lMaxDataNum records AddData returns the oldest one to it. Connection IDs, the
 * interpolation type and the receive and send cell data live in a McTranInfoCommon object, and
 * many methods simply forward to it. CopyInfo and LastDataCopy copy records by value through
 * pooled objects, while SetProperty can re-run Init, which empties the series.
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
    /// 時系列メッシュ3次元データ(gis)
    /// </summary>
	[Serializable]
	public class McTimeSeriesGeoD3MeshTranInfo: HySGeoDim3MeshSerialData, 
	                                            McTranInfo,
	                                            McTranInfoIFCellType,
	                                            McTranInfoIFTimeSeriesType,
	                                            McTranInfoIFGeoType,
	                                            HySVersionManagement,
	                                            IDeserializationCallback
	{
		/// <summary>データ種別</summary>
		protected HySObjectKind	          m_csRecordKind;
		/// <summary>共通情報</summary>
		protected McTranInfoCommon        m_csCommonInfo = new McTranInfoCommon();
		/// <summary>復号時のバージョン</summary>
		private string m_sDecodedVersion;

		/// <summary>
        /// 初期化処理
		/// </summary>
        /// <param name="lKind">データ種類</param>
        /// <param name="lLonDim">軸(経度)ユニット個数</param>
        /// <param name="lLatDim">軸(緯度)ユニット個数</param>
        /// <param name="lAltDim">軸(放射)ユニット個数</param>
		/// <param name="lCellDataDim">エレメント内セルデータ次元</param>
		protected void Init(HySGeoMesh.MESH_DATA_KIND lKind, 
		                    long lLonDim, 
		                    long lLatDim, 
		                    long lAltDim, 
		                    long lCellDataDim)
		{
			// Starts an empty record list. Records held before a re-Init, for example from
			// SetProperty, are left out of the new list and are not handed back to the pool.
			m_csDataList = new HySDataLinkedList();
			// The kind name puts latitude before longitude. For MESH_ONLY with lLonDim 10, lLatDim
			// 20, lAltDim 5 and lCellDataDim 2, it is the McGeoDim3MeshTranInfo full type name
			// followed by "(MESH_ONLY)[20,10,5,2]".
			HySString csName = new HySString(String.Format("{0}({1})[{2},{3},{4},{5}]",
            typeof(McGeoDim3MeshTranInfo).FullName,
            lKind,
            lLatDim,
            lLonDim,
            lAltDim,
            lCellDataDim));
            m_csRecordKind = new HySObjectKind(csName);
			// The pool ignores a second registration under an existing name. Every series with the
			// same kind and shape therefore shares one record pool, built from the first prototype
			// registered.
			McTranInfoDataPool.RegisterDataType(m_csRecordKind, new McGeoDim3MeshTranInfo(lKind,
			                                                                               lLonDim,
			                                                                               lLatDim,
			                                                                               lAltDim,
			                                                                               lCellDataDim,false));
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private McTimeSeriesGeoD3MeshTranInfo()
			:base(HySGeoMesh.MESH_DATA_KIND.MESH_ONLY,
			      1,
			      1,
			      1,
			      1)
		{
			// This constructor skips Init, so m_csRecordKind stays null and NewRecord cannot be
			// used until CopyInfo sets the kind.
			SetNowVersion();
		}

		/// <summary>
        /// コンストラクタ
		/// </summary>
        /// <param name="csPropertyInfo">物質情報プロパティ情報</param>
        public McTimeSeriesGeoD3MeshTranInfo(McPropertyInfoRoot csPropertyInfo)
			:base(((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetKind(),
			      ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLonDim(),
			      ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLatDim(),
			      ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetAltDim(),
			      ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetDimInMesh())
		{
			// The property object is cast to McGeoMeshTranInfoPropertyInfo and to
			// McCellArrayTranInfoPropertyInfo without a check. It must be both, or the cast throws
			// InvalidCastException.
			long lCellDataDim = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetDimInMesh();
			McTranInfoPattern csSendPattern 
			= ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetSendTranInfoPattern() as McTranInfoPattern;
			// When a send pattern exists, its GetDimension receives lCellDataDim by reference and
			// may replace it. The longitude, latitude and altitude values it writes are discarded.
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
			// The base mesh was built with GetDimInMesh, but the record kind and pooled records
			// use the possibly replaced lCellDataDim. With GetDimInMesh 1 and a pattern cell
			// dimension of 3, the registered record prototype gets cell dimension 3.
			Init(((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetKind(),
			     ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLonDim(),
			     ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLatDim(),
			     ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetAltDim(),
			     lCellDataDim);
			// Caps how many time records AddData keeps before it starts dropping the oldest.
			m_lMaxDataNum = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetMaxRecordDataNum();
			SetCellIDMngData(((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetCellIDMngData() as HySCellIDManageData);
			// The receive cell data is created from the property and then linked back to this
			// series through SetTranInfo.
			m_csCommonInfo.CreateMcReceiveCellData((McGeoMeshTranInfoPropertyInfo)csPropertyInfo);
			m_csCommonInfo.GetReceiveCellData().SetTranInfo(this);
			SetNowVersion();
		}

		/// <summary>
        /// コンストラクタ
		/// </summary>
        /// <param name="lKind">データ種別</param>
        /// <param name="lLonDim">軸(経度)ユニット個数</param>
        /// <param name="lLatDim">軸(緯度)ユニット個数</param>
        /// <param name="lAltDim">軸(放射)ユニット個数</param>
		/// <param name="lCellDataDim">サブセル記録インクリメント値</param>
        /// <param name="lMaxDataNum">最大記録時刻数</param>
        protected McTimeSeriesGeoD3MeshTranInfo(HySGeoMesh.MESH_DATA_KIND lKind,
		                              long lLonDim,
		                              long lLatDim,
		                              long lAltDim,
		                              long lCellDataDim,
				                      long lMaxDataNum)
			:base(lKind,
			      lLonDim,
			      lLatDim,
			      lAltDim,
			      lCellDataDim)
		{
			Init(lKind,
			     lLonDim,
			     lLatDim,
			     lAltDim,
			     lCellDataDim);
			m_lMaxDataNum = lMaxDataNum;
			SetNowVersion();
		}

        /// <summary>
        /// 新規レコードの作成
        /// </summary>
        /// <returns>地理情報記録</returns>
        public McGeoDim3MeshTranInfo NewRecord()
        {
			// Returns a pooled object of this series' record kind. The pool refills itself when
			// empty and returns null only for a kind that was never registered.
			return (McGeoDim3MeshTranInfo)McTranInfoDataPool.GetNewData(m_csRecordKind);
        }

        /// <returns>HySTimeRecordIF</returns>
        public override HySTimeRecordIF CreateNewRecord()
        {
            return NewRecord();
        }

        /// <summary>
        /// データの追加
        /// </summary>
        /// <param name="csAddRecord">追加される記録</param>
        public override void AddData(HySTimeRecordIF csAddRecord)
        {
            // Only McGeoDim3MeshTranInfo records are accepted. The as-cast yields null for any
            // other type.
            McGeoDim3MeshTranInfo csInterMeshGeoRecord = csAddRecord as McGeoDim3MeshTranInfo;
            long lCount = GetCount();
            // At most one oldest record is dropped per call. With a cap of 3 and records t1, t2,
            // t3, adding t4 moves t1 back to the pool and leaves t2, t3, t4.
            if (lCount >= m_lMaxDataNum)
            {
				McGeoDim3MeshTranInfo csTrashData = (McGeoDim3MeshTranInfo)m_csDataList.RemoveData(0);
                McTranInfoDataPool.TrashData(m_csRecordKind, csTrashData);
            }

            m_csDataList.AddLast(csInterMeshGeoRecord);
			// The series' last time follows the most recently appended record.
			m_csLastTime = csInterMeshGeoRecord.GetLastTime();
        }

        /// <summary>
        /// 記録されている時間ごとのデータの追加
        /// </summary>
        /// <param name="csRecord">追加データ</param>
        public void AddRecord(McGeoDim3MeshTranInfo csRecord)
        {
            AddData(csRecord);
        }

        /// <summary>
        /// 末尾データの取り出し
        /// </summary>
        /// <returns>末尾データ</returns>
        public McGeoDim3MeshTranInfo RemoveLastData()
        {
            // Typed wrapper. The cast relies on every held record being a McGeoDim3MeshTranInfo.
            return (McGeoDim3MeshTranInfo)base.RemoveLastData();
        }

        /// <summary>
        /// カーソル直下のデータの取り出し
        /// </summary>
        /// <returns>カーソル直下のデータ</returns>
        public McGeoDim3MeshTranInfo GetCursorData()
        {
            return (McGeoDim3MeshTranInfo)base.GetCursorData();
        }

        /// <summary>
        /// 末尾データの取り出し
        /// </summary>
        /// <returns>末尾データ</returns>
        public McGeoDim3MeshTranInfo GetLastData()
        {
            return (McGeoDim3MeshTranInfo)base.GetLastData();
        }

        /// <summary>
        /// 指定した番号の記録の取り出し
        /// <param name="lOrderNum">記録番号</param>
        /// </summary>
        /// <returns>引数で指定した記録</returns>
        public McGeoDim3MeshTranInfo GetData(long lOrderNum)
        {
            return (McGeoDim3MeshTranInfo)base.GetData(lOrderNum);
        }

        /// <summary>
        /// セルデータ特徴の設定
        /// </summary> 
        /// <param name="csCellChara">設定するセルデータ特徴</param>
        public override void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
        {
            base.SetCellDataCharacteristic(csCellChara);
            // The mesh and the common info receive the same characteristic, so both hold one
            // value.
            m_csCommonInfo.SetCellDataCharacteristic(csCellChara);
        }

        /// <summary>
        /// 同じ種類のTran情報か?
        /// </summary>
        /// <param name="csTranInfo">ＴranInfo</param>
        /// <returns>判定結果</returns>
        public virtual bool SameKind(McTranInfo csTranInfo)
        {
            // True for any instance of this class or a subclass, regardless of mesh shape or
            // record kind. Null gives false.
            bool bRet = false;
			if(csTranInfo != null)
			{
				if(csTranInfo is McTimeSeriesGeoD3MeshTranInfo)
            	{
                	bRet = true;
            	}
			}
            return bRet;
        }

        /// <summary>
        /// データのみリセットする
        /// </summary>
        public virtual void ResetData()
        {
			//共通情報以外のデータのみリセットする
            Clear();
        }

		/// <summary>
		/// Clone.コピー生成
		/// </summary>
		/// <returns>データ</returns>
		public virtual McTranInfo Clone()
		{
			// The private constructor builds a placeholder 1x1x1 mesh, and CopyInfo then replaces
			// the mesh size, the record kind and the records.
			McTimeSeriesGeoD3MeshTranInfo csNewInfo = new McTimeSeriesGeoD3MeshTranInfo();
			// The copy is always a McTimeSeriesGeoD3MeshTranInfo, even when this object is a
			// subclass.
			csNewInfo.CopyInfo(this);
			return csNewInfo;
		}

        /// <summary>
        /// 情報のコピー
        /// </summary>
        /// <param name="csOrgInfo">コピー元情報</param>
        public virtual bool CopyInfo(McTranInfo csOrgInfo)
        {
			McTimeSeriesGeoD3MeshTranInfo csOrgGeo 
			= csOrgInfo as McTimeSeriesGeoD3MeshTranInfo;
            if(csOrgGeo == null)
            {
                return false;
            }
			// A new HySObjectKind with the same name string makes NewRecord draw from the pool
			// that the source's Init registered, so no new registration is made here.
			this.m_csRecordKind = new HySObjectKind(csOrgGeo.m_csRecordKind.GetString());
			m_lMaxDataNum = csOrgGeo.m_lMaxDataNum;
			m_lMeshKind = csOrgGeo.m_lMeshKind;
			m_lLonDim = csOrgGeo.m_lLonDim;
			m_lLatDim = csOrgGeo.m_lLatDim;
			m_lAltDim = csOrgGeo.m_lAltDim;
			m_lCellDataDim = csOrgGeo.m_lCellDataDim;

			McGeoDim3MeshTranInfo csOrgRecord = null;
			McGeoDim3MeshTranInfo csRecord = null;
			// The count is taken before Clear, and source records are then read by index directly
			// from the source's list.
			long lCount = csOrgGeo.GetCount();
			HySDataLinkedList csDataList = csOrgGeo.m_csDataList;
			// Records already held by this series are dropped first.
			Clear();
			for(long i=0; i<lCount; i++)
			{
				csOrgRecord = (McGeoDim3MeshTranInfo)csDataList.GetData(i);
				// Each record is taken from the pool and filled with a copy of the source record,
				// so the two series never share a record object.
				csRecord = this.NewRecord();
                csRecord.CopyData(csOrgRecord);
				AddRecord(csRecord);
			}
			m_csCommonInfo.CopyInfo(csOrgGeo.m_csCommonInfo);
            return true;
		}

        /// <summary>
        /// コピー元の最終記録以前の情報を上書きしてコピーする
        /// </summary>
        /// <param name="csOrgInfo">コピー元情報</param>
        public virtual bool LastDataCopy(McTranInfo csOrgInfo)
        {
			bool bRet = false;
			// Uses a direct cast, so a McTranInfo of another type throws InvalidCastException
			// instead of reaching the null check. Null still returns false.
			McTimeSeriesGeoD3MeshTranInfo csOrgGeo = (McTimeSeriesGeoD3MeshTranInfo)csOrgInfo;
            if(csOrgGeo == null)
            {
                return false;
            }

			//次元確認
			if((m_lLonDim != csOrgGeo.m_lLonDim) ||
			   (m_lLatDim != csOrgGeo.m_lLatDim) ||
			   (m_lAltDim != csOrgGeo.m_lAltDim))
			{
                 bRet = CopyInfo(csOrgGeo);
			}
			else
			{
                bRet = true;
				McGeoDim3MeshTranInfo csSGOrgGeoDataWork = null;
				// Otherwise only source records after this series' last time are appended.
				// SetCursorPlus positions the source cursor from that time, and its return value
				// is taken as the number of records to walk.
				long lCount = csOrgGeo.SetCursorPlus(GetLastTime());
				for(long i=0; i<lCount; i++)
				{
					csSGOrgGeoDataWork = csOrgGeo.GetCursorData();
					McGeoDim3MeshTranInfo csRecord = NewRecord();
					// Each appended record is a pooled copy. AddData applies the cap, so older
					// records here may be returned to the pool during the loop.
					csRecord.CopyInfo(csSGOrgGeoDataWork);
                    AddData(csRecord);
					// Advances the source's own cursor, so this call changes the source's cursor
					// state.
					csOrgGeo.MoveCursorNext();
				}
			}
            return bRet;
        }

		/// <summary>
		/// リレー時、ポート間のデータ引継ぎ制御
		/// </summary>
		/// <param name="csOrgTran">データ受渡し先情報</param> 
		public virtual void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran)
		{
			// Other types leave the current common info unchanged. A matching source's common info
			// is replaced here by a clone of it.
			McTimeSeriesGeoD3MeshTranInfo csOrgGeoInfo = csOrgTran as McTimeSeriesGeoD3MeshTranInfo;
			if(csOrgGeoInfo != null)
			{
				m_csCommonInfo = csOrgGeoInfo.GetCommonInf().Clone() as McTranInfoCommon;
			}
		}

        /// <summary>
        /// プロパティの設定
        /// </summary>
        /// <param name="csPropertyInfo">物質情報プロパティ情報</param>
        public virtual void SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
			McGeoMeshTranInfoPropertyInfo csGeoProti = csPropertyInfo as McGeoMeshTranInfoPropertyInfo;
			// Property objects of any other type are ignored and nothing changes.
			if (csGeoProti == null)
			{
				return;
			}

			//入力データに関する情報（受取データ)
			McTranInfoPattern csRecvPattern 
			= csGeoProti.GetReceiveTranInfoPattern() as McTranInfoPattern;
			McReceiveCellData csRecvPatternCellData 
			= m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
			// Without a receive pattern, the existing receive cell data is kept and only rebound
			// below.
			if(csRecvPattern != null)
			{
				//csPropertyInfo的に入力、出力については式内で定義されているとしている=リレー通信ではない
                //=>リレー通信時の情報は上記if文に入らない
				m_csCommonInfo.CreateMcReceiveCellData(csGeoProti);
				csRecvPatternCellData = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
				csRecvPatternCellData.SetInterpolateType(csRecvPattern.GetInterpolateType());
                m_csCommonInfo.SetInterpolateType(csRecvPattern.GetInterpolateType());
			}
			// Runs in both cases, so the getter and the link back to this series are set on
			// whichever receive cell data is current.
			csRecvPatternCellData.SetCellDataGetter(csGeoProti.GetCellDataGetter());
			csRecvPatternCellData.SetTranInfo(this);

			//出力する時の情報（送信データ）
			McTranInfoPattern csSendPattern 
			= csGeoProti.GetSendTranInfoPattern() as McTranInfoPattern;
			if(csSendPattern != null)
			{
				// A send pattern sets the cell data characteristic and the send cell data, and its
				// cell dimension is then used to re-run Init.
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
                // Only the cell dimension from the pattern is used. The mesh extents come from the
                // property object.
                csSendPattern.GetDimension(ref lWorkLon,
                                       ref lWorkLat,
                                       ref lWorkAlt,
                                       ref lWorkCell);
				long lLatDim = csGeoProti.GetLatDim();
				long lLonDim = csGeoProti.GetLonDim();
				long lAltDim = csGeoProti.GetAltDim();
				HySGeoMesh.MESH_DATA_KIND eKind = csGeoProti.GetKind();
				// Init builds a new empty record list and a new record kind, so records held
				// before this call are no longer part of the series.
				Init(eKind,lLonDim, lLatDim, lAltDim, lWorkCell);
			}
			// Applied whether or not a send pattern was present, after any re-Init.
			m_csCellIDMngData = csGeoProti.GetCellIDMngData() as HySCellIDManageData;
			SetMaxHoldDataNum(csGeoProti.GetMaxRecordDataNum());
		}

		/// <summary>
        /// オンライン用プロパティの設定
        /// </summary>
        /// <param name="csPropertyInfo">物質情報プロパティ情報</param>
        public virtual void SetOnlineProperty(McPropertyInfoRoot csPropertyInfo)
        {
		}

		/// <summary>
        /// 共通情報の取得
		/// </summary>
		/// <returns>共通情報</returns>
		public virtual McTranCommonCellDataIF GetCommonInf()
		{
			return m_csCommonInfo;
		}

        /// <summary>
        /// 接続情報IDの取得
        /// </summary>
        /// <returns>物質情報持たせているデータと物質を受取る部分を紐付けるキー</returns>
        public virtual HySID GetConnectionID()
        {
			return m_csCommonInfo.GetConnectionID();
        }

        /// <summary>
        /// 接続情報名の取得
        /// </summary>
        /// <returns>UIに表示される名前</returns>
        public virtual HySString GetConnectionName()
        {
			return m_csCommonInfo.GetConnectionName();
        }

        /// <summary>
        /// 情報送信元エレメント上位接続口IDの取得
        /// </summary>
        /// <returns>上位エレメントの受取口ID</returns>
        public virtual HySID GetUpperElementID()
        {
			return m_csCommonInfo.GetUpperElementID();
        }

        /// <summary>
        /// 情報送信元エレメント下位接続口IDの取得
        /// </summary>
        /// <returns>下位エレメントの受取口ID</returns>
        public virtual HySID GetLowerElementID()
        {
			return m_csCommonInfo.GetLowerElementID();
        }

        /// <summary>
        /// 情報送信元エレメントの取得
        /// </summary>
        /// <returns>送信元エレメント</returns>
        public virtual McElement GetUpperElement()
        {
			return m_csCommonInfo.GetUpperElement();
        }

        /// <summary>
        /// 情報送信先エレメントの取得
        /// </summary>
        /// <returns>送信先エレメント</returns>
        public virtual McElement GetLowerElement()
        {
			return m_csCommonInfo.GetLowerElement();
        }

		/// <summary>
		/// 補間方法の設定
		/// </summary>
		/// <param name="eInterpolateType">補間方法</param>
		public virtual void SetInterpolateType(HySDefine.InterpolateType eInterpolateType)
		{
			m_csCommonInfo.SetInterpolateType(eInterpolateType);
		}

		/// <summary>
		/// 補間方法取得
		/// </summary>
		/// <returns>補間方法</returns>
		public virtual HySDefine.InterpolateType GetInterpolateType()
		{
			return m_csCommonInfo.GetInterpolateType();
		}

        /// <summary>
        /// 受取物質情報ポインタの取得
        /// </summary>
        /// <returns>受取物質情報</returns>
        public virtual McReceiveCellDataIF GetReceiveCellData()
        {
			return m_csCommonInfo.GetReceiveCellData();
        }

        /// <summary>
        /// 送信物質情報ポインタの取得
        /// </summary>
        /// <returns>送信物質情報</returns>
        public virtual McSendCellDataIF GetSendCellData()
        {
			return m_csCommonInfo.GetSendCellData();
        }

		///<summary>
		///次元数の取得
		///</summary>
		///<param name="lLon">経度方向の格子数格納先</param>
		///<param name="lLat">緯度方向の格子数格納先バッファ</param>
		///<param name="lAlt">高度方向の格子数格納先バッファ</param>
		///<br>Note     :格子数の取得。</br>
		public virtual long GetDimension(ref long lLon, ref long lLat , ref long lAlt )
		{
			// Writes the three axis sizes to the ref arguments and returns the number of axes, 3.
			lLon = GetLonDimension();
			lLat = GetLatDimension();
			lAlt = GetAltDimension();
			return 3;
		}

        /// <summary>
        /// カーソルが指してるセルの取得
        /// </summary>
        /// <returns>二次元配列で表されるセル空間</returns>
        public virtual HySCellArray GetLastCellArrayData()
        {
			// Reads the newest record and returns null when the series holds none.
			McGeoDim3MeshTranInfo csGeoMeshGeoDim3SerialData = GetLastData();
            if (csGeoMeshGeoDim3SerialData != null)
            {
                return csGeoMeshGeoDim3SerialData.GetLastCellArrayData();
            }
            return null;
        }

		/// <summary>
		/// 自身のデータ種別書き出し
		/// </summary>
		/// <returns>データ種別書き出し</returns>
		public virtual HySObjectKind GetTranInfoKind()
		{
			// A fixed kind for every instance, independent of mesh shape, unlike m_csRecordKind,
			// which encodes the shape.
			return McTranInfoDefine.D3_GIS_MESH_SERIAL;
		}

        /// <summary>
        /// 復号時のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        /// <summary>
        /// 現在のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetNowVersion()
        {
            return "1.00";
        }

        /// <summary>
        /// 現在バージョンのセット
        /// </summary>
        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

		/// <summary>
        /// デーシリアライズ完了後の処理(自動実行)
		/// </summary>
		public void PostDeserialize()
		{
			// The base class restores its own state first. The version stamp then follows the same
			// rule as the other versioned classes: any value other than "1.00", including null,
			// becomes "1.00".
			base.PostDeserialize();
			if(GetDecodedVersion() != GetNowVersion())
			{
				string sDecodedVersion = GetDecodedVersion();
				if(sDecodedVersion == null)
				{
                        //現状、バージョン記述なしは1.00と見なす。
                        //空データは見なさない
				}
				else if(sDecodedVersion == "1.00")
				{
                    //新規作成したためバージョンが違うことはありえないが…
				}

				//最後に最新のバージョンを設定する
				SetNowVersion();
			}
		}

        /// <summary>
        /// デシリアライズ完了後の処理(自動実行)
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            PostDeserialize();
        }
	}
}
