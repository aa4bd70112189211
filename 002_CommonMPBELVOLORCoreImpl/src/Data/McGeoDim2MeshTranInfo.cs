/*
 * Wraps a two-dimensional geographic mesh of longitude by latitude cells, inherited from
 * HySGeoDim2MeshData, as time-space information passed between connected elements. The
 * property-driven constructor sizes the mesh, attaches cell ID management data, and builds receive
 * data inside the shared McTranInfoCommon. SetProperty later rebuilds the receive and send data
 * from patterns and links both back to this object. Clone, CopyInfo and LatestDataCopy move mesh
 * data plus common info between instances; LatestDataCopy copies only when this instance is older.
 * The connection and element queries all delegate to m_csCommonInfo, and a version tag is stamped
 * at construction and rechecked after deserialization.
 */
using System;

using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
  /// <summary>
  /// 2次元メッシュの時空間情報
  /// </summary>

  [Serializable]
  public class McGeoDim2MeshTranInfo : HySGeoDim2MeshData, McTimeRecordIF, McTranInfo, McTranInfoIFCellType, McTranInfoIFGeoType, HySDataRoot, HySVersionManagement, HySRoot, System.Runtime.Serialization.IDeserializationCallback
  {
    /// <summary>
    /// McTranInfo共通情報
    /// </summary>
    protected McTranInfoCommon  m_csCommonInfo = new McTranInfoCommon();

	/// <summary>
	/// Holds the version tag this object was built or deserialized with. PostDeserialize compares
	/// it with GetNowVersion and restamps it.
	/// </summary>
	private 	String		m_sDecodedVersion;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private McGeoDim2MeshTranInfo() : base(HySGeoMesh.MESH_DATA_KIND.LATTICE, 1, 1, 1)
	{
		// Builds a 1×1 lattice with one value per cell. It only stamps the version, so
		// m_csCommonInfo keeps its default fresh instance with no receive or send data.
		SetNowVersion();
	}

    /// <summary>
    /// コンストラクタ(プロパティ情報渡し)
    /// </summary>
	/// <param name="csPropertyInfo">プロパティ情報</param>
    public McGeoDim2MeshTranInfo( McPropertyInfoRoot csPropertyInfo) 
        : base(   (((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetKind()),
                  ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLonDim(),
                  ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLatDim(),
                  ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetDimInMesh() ) 
	{		
      // The argument must cast to both McGeoMeshTranInfoPropertyInfo and
      // McCellArrayTranInfoPropertyInfo, or the constructor throws InvalidCastException. The cell
      // data count starts as the in-mesh dimension. A send pattern, when present, overwrites it
      // through the last ref argument, and the lon, lat and alt outputs are discarded.
      long lCellDataDim = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetDimInMesh();

      McTranInfoPattern csPattern = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetSendTranInfoPattern() as McTranInfoPattern;
      if(csPattern != null)
      {
        long lAlt=0;
        long lLat=0;
        long lLon=0;

        csPattern.GetDimension( ref lLon , ref lLat , ref lAlt , ref lCellDataDim  );
      }

    long lLatDim = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLatDim();
		long lLonDim = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetLonDim();
		HySGeoMesh.MESH_DATA_KIND lKind = ((McGeoMeshTranInfoPropertyInfo)csPropertyInfo).GetKind();

		// Re-initializes the mesh that the base constructor built with the in-mesh count, now
		// using the count that may have come from the send pattern. For example, if the property
		// gives 3 values per cell and the send pattern reports 5, Init rebuilds the mesh with 5.
		base.Init( lKind , lLonDim , lLatDim , lCellDataDim , true );
    
    // Set after Init, so the cell ID data applies to the mesh as Init left it.
    SetCellIDMngData(((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetCellIDMngData() as HySCellIDManageData);

    //受取情報初期化
    m_csCommonInfo.CreateMcReceiveCellData((McGeoMeshTranInfoPropertyInfo)csPropertyInfo);
    // Links the freshly created receive data back to this instance.
    m_csCommonInfo.GetReceiveCellData().SetTranInfo(this);

	SetNowVersion();
  }

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public		McGeoDim2MeshTranInfo(HySGeoMesh.MESH_DATA_KIND lKind , long lLonDim , long lLatDim , long lCellDataDim)
    : base( lKind , lLonDim , lLatDim , lCellDataDim)
  {
	// Clone uses this constructor. It leaves m_csCommonInfo as a new McTranInfoCommon for CopyInfo
	// to fill.
	SetNowVersion();
   }

  /// <summary>
  /// コンストラクタ
  /// </summary>
  /// <param name="lKind">タイプ</param>
  /// <param name="lLonDim">経度方向の次元数</param>
  /// <param name="lLatDim">緯度方向の次元数</param>
  /// <param name="lCellDataDim">セルのデータ数</param>
  internal	      McGeoDim2MeshTranInfo(HySGeoMesh.MESH_DATA_KIND lKind , long lLonDim , long lLatDim , long lCellDataDim, bool bSW)
    : base( lKind , lLonDim , lLatDim , lCellDataDim)
  {
      // bSW is never read; calling this overload is what selects the form without common info.
      // Because m_csCommonInfo is null, SetCellDataCharacteristic, SetProperty and the delegating
      // getters throw NullReferenceException on such an instance, and CopyInfo copies only mesh
      // data.
      m_csCellArray.NullClearCellDataKind();
      m_csCommonInfo = null;
	  SetNowVersion();
  }

  /// <summary>
  /// セルデータ特性のセット
  /// </summary>
  /// <param name="csCellChara">セルデータ特性:追加時に[Clone]される。書換え時は必ず[set]のこと！</param>
  public override void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
  {
    // The mesh gets the characteristic first, then the common info receives the same object.
    base.SetCellDataCharacteristic(csCellChara);

    m_csCommonInfo.SetCellDataCharacteristic(csCellChara);
  }

    /// <summary>
    /// 同タイプチェック
    /// </summary>
    /// <param name="csTranInfo">チェック対象</param>
    /// <returns>結果</returns>
    public virtual bool SameKind(McTranInfo csTranInfo)
    {
      // Matches by concrete type only, so any McGeoDim2MeshTranInfo or subclass counts whatever
      // its dimensions or mesh kind. Null gives false.
      bool bRet = false;
      if(csTranInfo != null
        && csTranInfo is McGeoDim2MeshTranInfo)
      {
        bRet = true;
      }
      return bRet;
    }

  /// <summary>
  /// リセット
  /// </summary>
  public virtual void ResetData()
  {
    // Discards cell values by allocating fresh storage of the current size. LINE meshes keep their
    // cell array. Every other kind gets a new lat×lon array with the same per-cell count, which
    // keeps the characteristic if one existed and otherwise has its data kinds cleared.
    if(m_lMeshKind != HySGeoMesh.MESH_DATA_KIND.LINE)
    {
      HySDataCharacteristicInCell csCellChara = 
        this.m_csCellArray.GetCellDataCharacteristic();

      if(csCellChara == null)
      {
        m_csCellArray = new HySD2CellArrayData( m_lLatDim , m_lLonDim , 
                            m_csCellArray.GetDataDimentionInCell());
        m_csCellArray.NullClearCellDataKind();
      }
      else
      {
        // The characteristic is cloned before the old array is replaced, so the new array owns its
        // own copy.
        csCellChara = csCellChara.Clone() as HySDataCharacteristicInCell;
        m_csCellArray = new HySD2CellArrayData( m_lLatDim , m_lLonDim , 
                   m_csCellArray.GetDataDimentionInCell());
        m_csCellArray.SetCellDataCharacteristic(csCellChara);
      }
    }

    // Every kind except POINT gets a zero-filled pattern number grid indexed [lat, lon]. For
    // example, 4 latitude by 6 longitude cells gives a 4×6 array of zeros.
    if(m_lMeshKind != HySGeoMesh.MESH_DATA_KIND.POINT)
    {
      this.m_lPatternNo = new long[m_lLatDim,m_lLonDim];
    }

  }

  /// <summary>
  /// 時空間情報クローン生成
  /// </summary>
  /// <returns>生成した時空間情報</returns>
  public virtual McTranInfo Clone()
  {
    // Builds a same-shaped instance and then copies mesh data and common info into it, so the
    // clone has its own McTranInfoCommon object.
    McGeoDim2MeshTranInfo csRet =new McGeoDim2MeshTranInfo( base.GetDataMeshKind() , 
                              base.GetLonDimension() , base.GetLatDimension() , 
                              m_csCellArray.GetDataDimentionInCell() );

    csRet.CopyInfo(this);
    return csRet;

  }

  /// <summary>
  /// コピー
  /// </summary>
  /// <param name="csOrgInfo">コピー元情報</param>
  /// <returns>成功=true;失敗=false;</returns>
  public virtual bool CopyInfo(McTranInfo csOrgInfo)
  {
    // Returns false without touching this object when the source is null or is not a 2D mesh info.
    McGeoDim2MeshTranInfo csOrg = csOrgInfo as McGeoDim2MeshTranInfo;

    if(csOrg == null)
    {
      return false;
    }

    base.CopyData(csOrg);

    // Null only for instances made by the bSW constructor; they copy mesh data alone.
    if(m_csCommonInfo != null)
    {
      m_csCommonInfo.CopyInfo(csOrg.m_csCommonInfo);
    }
    return true; 
  }

  /// <summary>
  /// 最新データのコピー
  /// </summary>
  /// <param name="csOrgInfo">コピー元情報</param>
  /// <returns>成功=true;失敗=false;</returns>
  public virtual bool LastDataCopy(McTranInfo csOrgInfo)
  {
    // The cast throws InvalidCastException if the argument does not implement McTimeRecordIF. Null
    // passes through and yields false.
    return LatestDataCopy((McTimeRecordIF)csOrgInfo);
  }

  /// <summary>
  /// 最新データのコピー
  /// </summary>
  /// <param name="csOrgInfo">コピー元情報</param>
  /// <returns>成功=true;失敗=false;</returns>
  public virtual bool LatestDataCopy(McTimeRecordIF csOrgInfo)
  {
    bool bRet = false;

    McGeoDim2MeshTranInfo csOrg = csOrgInfo as McGeoDim2MeshTranInfo;

    if(csOrg != null)
    {    
      // Copies only when Before reports this instance's time earlier than the source's last time.
      // The result of CopyInfo is not checked, so true is returned once this branch is taken.
      if(this.Before(csOrg.GetLastTime()))
      {
        //自らが古い時刻を持っていたら自らを最新に更新
        bRet = true;
        this.CopyInfo(csOrg);

      }
    }
    
    return bRet;
  }

  /// <summary>
  /// リレーポートデータ連続性の回復
  /// </summary>
  /// <param name="csOrgTran">リレーポートの上流時空間情報</param>
  public virtual void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran)
  {
  }

  /// <summary>
  /// プロパティのセット
  /// </summary>
  /// <param name="csPropertyInfo">時空間情報プロパティ</param>
  public virtual void SetProperty(
    McPropertyInfoRoot csPropertyInfo)
  {
    McGeoMeshTranInfoPropertyInfo csInfo=
      csPropertyInfo as McGeoMeshTranInfoPropertyInfo;

    if(csInfo == null)return;

    // When a receive pattern is present, receive data is recreated from the property. Both the new
    // data and the common info then take the pattern's interpolation type.
    McTranInfoPattern csInPat= csInfo.GetReceiveTranInfoPattern() as McTranInfoPattern;

    // Read before the receive pattern check. With no receive pattern, the existing receive data
    // must already exist, or SetCellDataGetter below throws.
    McReceiveCellData csReceData = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;

    if(csInPat != null)
    {
      //受取情報初期化
      m_csCommonInfo.CreateMcReceiveCellData(csInfo);

      csReceData = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
      
      csReceData.SetInterpolateType(csInPat.GetInterpolateType());

      m_csCommonInfo.SetInterpolateType(csInPat.GetInterpolateType());

    }
    
    // Runs on every call, so the cell data getter and the back reference are refreshed whether or
    // not the receive data was recreated.
    csReceData.SetCellDataGetter(csInfo.GetCellDataGetter());
    csReceData.SetTranInfo(this);

    //送信情報セット
    McTranInfoPattern  csPat = csInfo.GetSendTranInfoPattern() as McTranInfoPattern;

    // When a send pattern is present, the cells take its characteristic, and the send data is
    // recreated and given the pattern, its ID and this object. Without a send pattern the existing
    // send data stays as it is.
    if(csPat != null)
    {
      if(m_csCellArray != null)
      {
        m_csCellArray.SetCellDataCharacteristic(csPat.GetCellDataCharacteristic());
      }
      //送信情報初期化
      m_csCommonInfo.CreateSendCellData(csInfo);

      McSendCellData csOrgSendData =  
        m_csCommonInfo.GetSendCellData() as McSendCellData;

      csOrgSendData.SetTranInfoPattern(csPat);
      csOrgSendData.SetID(csPat.GetPatternID());
      csOrgSendData.SetTranInfo(this);
    }

    //セル分割情報のセット
    if(m_csCellArray != null)
    {
      // Replaced on every call. It becomes null when the property holds no HySCellIDManageData.
      HySCellIDManageData csCellMngData = csInfo.GetCellIDMngData() as HySCellIDManageData;

      m_csCellArray.SetCellIDMngData(csCellMngData);
    }
  }

  /// <summary>
  /// オンラインインタフェースプロパティのセット
  /// </summary>
  /// <param name="csPropertyInfo">時空間情報プロパティ</param>
  public virtual void SetOnlineProperty(McPropertyInfoRoot csPropertyInfo)
  {
  }
                                                                              
  /// <summary>
  /// 共通情報取得
  /// </summary>
  /// <returns>McTranInfoCommon</returns>
  public virtual McTranCommonCellDataIF GetCommonInf()
  {
    return m_csCommonInfo;
  }

  /// <summary>
  /// 新構造情報取得
  /// </summary>
  /// <returns>コネクションID</returns>
  public virtual HySID GetConnectionID()
  {
    return m_csCommonInfo.GetConnectionID();
  }

  /// <summary>
  /// 新構造情報取得
  /// </summary>
  /// <returns>コネクション名</returns>
  public virtual HySString GetConnectionName()
  {
    return m_csCommonInfo.GetConnectionName();
  }

  /// <summary>
  /// 新構造情報取得
  /// </summary>
  /// <returns>上流要素ID</returns>
  public virtual HySID GetUpperElementID()
  {
    return m_csCommonInfo.GetUpperElementID();
  }

  /// <summary>
  /// 新構造情報取得
  /// </summary>
  /// <returns>下流要素ID</returns>
  public virtual HySID GetLowerElementID()
  {
    return m_csCommonInfo.GetLowerElementID();
  }

  /// <summary>
  /// 新構造情報取得
  /// </summary>
  /// <returns>上流要素</returns>
  public virtual McElement GetUpperElement()
  {
    return m_csCommonInfo.GetUpperElement();
  }

  /// <summary>
  /// 新構造情報取得
  /// </summary>
  /// <returns>下流要素</returns>
  public virtual McElement GetLowerElement()
  {
    return m_csCommonInfo.GetLowerElement();
  }

  /// <summary>
  /// 受取情報取得
  /// </summary>
  /// <returns>受取情報</returns>
  public virtual McReceiveCellDataIF GetReceiveCellData()
  {
    return m_csCommonInfo.GetReceiveCellData();
  }

  /// <summary>
  /// 送信情報取得
  /// </summary>
  /// <returns>送信情報</returns>
  public virtual McSendCellDataIF GetSendCellData()
  {
    return m_csCommonInfo.GetSendCellData();
  }

  /// <summary>
  /// 指定軸の次元の取得
  /// </summary>
  /// <param name="lLon">経度</param>
  /// <param name="lLat">緯度</param>
  /// <param name="lAlt">深度・高度</param>
  /// <returns>次元</returns>
  public virtual long GetDimension(ref long lLon , ref long lLat , ref long lAlt)
  {
    // Always reports two dimensions with altitude 0. A mesh of 20 longitude by 10 latitude cells
    // sets lLon=20, lLat=10, lAlt=0 and returns 2.
    lLon = GetLonDimension();
    lLat = GetLatDimension();
    lAlt = 0;
    return 2;//2次元
  }

  /// <summary>
  /// 最後に確定した時点のデータを返す
  /// ※セルデータが存在しないものは返さない
  /// </summary>
  /// <returns>HySCellArray　取得できない場合にはnull</returns>
  public virtual HySCellArray GetLastCellArrayData()
  {
    // Returns the live array, not a copy, so changes made by the caller alter this object.
    return m_csCellArray;
  }
                                         
/// <summary>
/// 時空間情報の種別を取得する
/// </summary>
/// <returns>時空間情報の種別</returns>
public virtual HySObjectKind GetTranInfoKind()
{
	return McTranInfoDefine.D2_GIS_MESH;
}

    public String GetDecodedVersion()
    {  
        return this.m_sDecodedVersion;
    }

    /// <summary>
    /// The current format tag. SetNowVersion stamps it into m_sDecodedVersion.
    /// </summary>
    public String GetNowVersion()
    {
        return "1.00";
    }

    public void SetNowVersion()
    {
        this.m_sDecodedVersion = GetNowVersion();
    }

    /// <summary>
    /// デシリアライズ後の非シリアライズ項目の復旧を行う
    /// </summary>
	public override void PostDeserialize()
	{
    	base.PostDeserialize();

		// String != compares values. The switch has only a default branch, so any differing tag is
		// simply restamped to the current one.
		if(this.GetDecodedVersion() != this.GetNowVersion())
		{
			switch(this.GetDecodedVersion())
			{
				default:
				break;
			}

			this.SetNowVersion();
		}
  }

  /// <summary>
  /// The runtime calls this after the object graph is deserialized, and it routes into
  /// PostDeserialize.
  /// </summary>
  void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(Object csObj)
  {
	PostDeserialize();
  }
  }
}
