using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using static CommonMP.HYSSOP.CoreImpl.HySDefine;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
	/// <summary>
	/// 3次元配列伝送情報クラスを表します。<br />
	/// </summary>
	[Serializable()]
	public class McTimeSeriesD3CellArrayTranInfo :HySTimeSeriesD3CellArrayData, McTranInfo, McTranInfoIFCellType, McTranInfoIFTimeSeriesType {

		///<summary>現在デコードしたバージョンを返します<br />
		///Returns the present decoded version<br />
		///</summary>
		public string GetDecodedVersion() {return m_sDecodedVersion;}
		///<summary>現在の実行モジュールのバージョンを返します<br />
		///Returns the version for the present execution module<br />
		///</summary>
		public string GetNowVersion() {return "1.00";}
		///<summary>逆シリアル化の後実行し、現在の実行モジュールのバージョンにセットします<br />
		///Execute after the deserialization, set in the version of the present execution module<br />
		///</summary>
		public void SetNowVersion() {m_sDecodedVersion=GetNowVersion();}
		///<summary>逆シリアル化の後実行します<br />
		///Execute after the deserialization<br />
		///</summary>
		public void PostDeserialize() {
			// Base state is restored first. Any decoded version then becomes the current one.
			base.PostDeserialize();
			switch ( GetDecodedVersion() ) {
				case "1.00" : //case文の記述間違いをC#コンパイラが見つけてくれないので要注意
					SetNowVersion();
					break;
				default:
					SetNowVersion();
					break;
			}
		}

		///<summary>Object逆シリアル化が完了するまで遅延させるメソッド<br />
		///Method to delay until the Object deserialization completes<br />
		///</summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(Object csObj){PostDeserialize();}

		protected HySObjectKind m_csRecordKind;
		///<summary>現在デコードしたバージョン<br />
		///Present decoding version<br />
		///</summary>
		private string m_sDecodedVersion;

		///<summary>レコード種別を初期化し、データプールへ登録します<br />
		///Initializes the record kind and registers it in the data pool<br />
		///</summary>
		protected void Init(long lCellDim1,long lCellDim2,long lCellDim3,long lDataDimInCell) {
			HySString csKindStr;
			// The key lists the dimensions as third, second, first, then values per cell. For 4 by
			// 5 by 6 cells with 2 values, the key ends in "[6,5,4,2]", and series of equal shape
			// share one pool slot.
			csKindStr=new HySString(typeof(McD3CellArrayTranInfo).FullName+
				"["+lCellDim3+","+lCellDim2+","+lCellDim1+","+lDataDimInCell+"]");
			m_csRecordKind=new HySObjectKind(csKindStr);
			// The prototype registered here defines the shape of the records that NewRecord hands
			// out.
			McTranInfoDataPool.RegisterDataType(m_csRecordKind,new McD3CellArrayTranInfo(lCellDim1,lCellDim2,lCellDim3,lDataDimInCell,false));
		}
		
		///<summary>共通情報<br />
		///Common information<br />
		///</summary>
		protected McTranInfoCommon m_csCommonInfo=new McTranInfoCommon();
		///<summary>Creates a new 3D cell array tran info object<br />
		///</summary>
		private McTimeSeriesD3CellArrayTranInfo():base(1,1,1,1) {
			SetNowVersion();
		}
		///<summary>コンストラクタ<br />
		///Constructor<br />
		///</summary>
		///<param name="csPropertyInfo">3次元セルアレイ伝送情報のプロパティ情報を指定します<br />
		///Specify property information about the 3D cell array transport information<br /></param>
		public McTimeSeriesD3CellArrayTranInfo(McPropertyInfoRoot csPropertyInfo):base(
			((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim1(),
			((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim2(),
			((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim3(),
			((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell())
		{
			long lDataDimInCell=((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell();
			McTranInfoPattern csPattern=((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetSendTranInfoPattern() as McTranInfoPattern;
			if(csPattern!=null) {
				long lCellDim2=0,lCellDim1=0,lMaterialDim=0;
				// When a send pattern is present, its per-cell size replaces the property's value
				// before Init.
				csPattern.GetDimension(ref lCellDim2,ref lCellDim1,ref lMaterialDim,ref lDataDimInCell);
			}
			// The cap is set before any record is added, because AddData evicts at this count.
			m_lMaxDataNum=((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetMaxRecordDataNum();
			long lDim1 = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim1();
			long lDim2 = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim2();
			long lDim3 = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim3();
			Init( lDim1,lDim2,lDim3,lDataDimInCell);
			
			//----セルIDの設定----
			SetCellIDMngData(((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetCellIDMngData() as HySCellIDManageData);

			// The receive side is rebuilt from the property and pointed back at this series.
			m_csCommonInfo.CreateMcReceiveCellData((McCellArrayTranInfoPropertyInfo)csPropertyInfo);
			m_csCommonInfo.GetReceiveCellData().SetTranInfo(this);

			SetNowVersion();
		}
		///<summary>コンストラクタ<br />
		///Constructor<br />
		///</summary>
		///<param name="lCellDim1">セルの次元１の要素数を指定します<br />
		///Specify the number of elements shoes dimension of the cell<br /></param>
		///<param name="lCellDim2">セルの次元２の要素数を指定します<br />
		///Specify the number of elements of dimension 2 cells<br /></param>
		///<param name="lCellDim3">セルの次元３の要素数を指定します<br />
		///Specify the number of elements of dimension 3 cells<br /></param>
		///<param name="lDataDimInCell">データの次元の要素数を指定します<br />
		///Specify the number of elements of the dimension of the data<br /></param>
		///<param name="lMaxDataNum">管理する時系列データ数の最大数を指定します<br />
		///Specifies the maximum number of time-series data count to manage<br /></param>
		protected McTimeSeriesD3CellArrayTranInfo(long lCellDim1,long lCellDim2,long lCellDim3,long lDataDimInCell,long lMaxDataNum):base(lCellDim1,lCellDim2,lCellDim3,lDataDimInCell) {
			Init(lCellDim1,lCellDim2,lCellDim3,lDataDimInCell);
			m_lMaxDataNum=lMaxDataNum;
			SetNowVersion();
		}
		///<summary>HySDataCharacteristicInCell型オブジェクトを設定します<br />
		///Set the HySDataCharacteristicInCell type object<br />
		///</summary>
		public override void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara) {
			base.SetCellDataCharacteristic(csCellChara);
			// The characteristic is stored both in the base data and in the common information
			// shared with the connection.
			m_csCommonInfo.SetCellDataCharacteristic(csCellChara);
		}

		#region レコードデータの操作
		///<summary>インスタンスを生成し、返します<br />
		///Generate and returns the instance<br />
		///</summary>
		public McD3CellArrayTranInfo NewRecord() {
			return (McD3CellArrayTranInfo)McTranInfoDataPool.GetNewData(m_csRecordKind);
		}
		///<summary>
		///インスタンスを生成し、返します<br />
		///Generate and returns the instance<br />
		///</summary>
		public override HySTimeRecordIF CreateNewRecord() {
			return NewRecord();
		}
		///<summary>情報を末尾に追加します<br />
		///Add information to the end<br />
		///</summary>
		public override void AddData(HySTimeRecordIF csAddRecord) {
			// A record of another type gives null here, and GetLastTime then throws after the
			// append.
			McD3CellArrayTranInfo csRecord=csAddRecord as McD3CellArrayTranInfo;
			long lDataNum=GetCount();
			// When the history already holds the cap, the oldest record (index 0) is removed and
			// returned to the pool before the new one is appended. With a cap of 5 and five
			// records held, a sixth addition leaves five, and the first one is reused later.
			if(lDataNum>=m_lMaxDataNum) {
				// Callers must not keep references to evicted records, because the pool hands them
				// out again.
				McD3CellArrayTranInfo csOldest=(McD3CellArrayTranInfo)m_csDataList.RemoveData(0);
				McTranInfoDataPool.TrashData(m_csRecordKind,csOldest);
			}
			m_csDataList.AddLast(csRecord);
			// The last time follows the record just appended, not the latest time among all
			// records, so records are expected in time order.
			SetLastTime(csRecord.GetLastTime());
		}
		///<summary>情報を末尾に追加します<br />
		///Add information to the end<br />
		///</summary>
		public void AddRecord(McD3CellArrayTranInfo csRecord) {
			AddData(csRecord);
		}
		///<summary>末尾からデータを削除して返します<br />
		///Delete the data from the end and returns<br />
		///</summary>
		public McD3CellArrayTranInfo RemoveLastData() {
			return (McD3CellArrayTranInfo)base.RemoveLastData();
		}
		///<summary>カーソル位置のデータを返します<br />
		///Returns data at the cursor position<br />
		///</summary>
		public McD3CellArrayTranInfo GetCursorData() {
			return (McD3CellArrayTranInfo)base.GetCursorData();
		}

		#endregion

		#region データの取得

		///<summary>ストックされているデータのうち、最後のデータを返します <br />
		///Of the stock is to return the last data item<br />
		///</summary>  
		public McD3CellArrayTranInfo GetLastData() {
			return (McD3CellArrayTranInfo)base.GetLastData();
		}
		///<summary>指定した順位のデータを返します <br />
		///Returns the data of the specified order<br />
		///</summary> 
		public McD3CellArrayTranInfo GetData(long lOrderNum) {
			return (McD3CellArrayTranInfo)base.GetData(lOrderNum);
		}
		#endregion

		#region McTranInfo メンバ
		///<summary>時系列３次元セルアレイ伝送情報クラスと同じ型かどうかを返します <br />
		///Returns whether the given information is of the same type as the time-series three-dimensional cell array transmission information class<br />
		///</summary>  
		public virtual bool SameKind (McTranInfo csTranInfo) {
			bool bSameKind=false;
			// A subclass instance also counts as the same kind. Null gives false.
			if(csTranInfo!=null && csTranInfo is McTimeSeriesD3CellArrayTranInfo) {
				bSameKind= true;
			}
			return bSameKind;
		}
		///<summary>データを公開しているプロパティの値を元に戻します<br />
		///Returns the value of the property that expose the data<br />
		///</summary>
		public virtual void ResetData() {
			// Only held records are cleared. The kind, cap and connection settings remain.
			Clear();
		}
		///<summary>伝送情報の複製を返します<br />
		///Returns a copy of the transmission information<br />
		///</summary>
		public virtual McTranInfo Clone() {
			// The private constructor makes a 1 by 1 by 1 grid with 1 value per cell. CopyInfo
			// then brings over the grid size, kind, cap and records.
			McTimeSeriesD3CellArrayTranInfo csRet=new McTimeSeriesD3CellArrayTranInfo();
			csRet.CopyInfo(this);
			return csRet;
		}
		///<summary>渡された伝送情報の各メンバ値を取得し、オブジェクトにセットします<br />
		///Retrieve each member value of the transmission information provided to set the object<br />
		///</summary>
		///<remarks>Clone指すところの一部を代替っています</remarks>
		public virtual bool CopyInfo(McTranInfo csOrgInfo) {
			McTimeSeriesD3CellArrayTranInfo csOrgTran=csOrgInfo as McTimeSeriesD3CellArrayTranInfo;
			if(csOrgTran==null) {
				return false;
			}
			// The kind is rebuilt from the source's kind string, so pooling afterwards uses the
			// source's record shape.
			m_csRecordKind = new HySObjectKind(csOrgTran.m_csRecordKind.GetString());
			m_lMaxDataNum = csOrgTran.m_lMaxDataNum;
			m_lDim1 = csOrgTran.m_lDim1;
			m_lDim2 = csOrgTran.m_lDim2;
			m_lDim3 = csOrgTran.m_lDim3;
			m_lDataDimInCell = csOrgTran.m_lDataDimInCell;
			McD3CellArrayTranInfo csOrgData=null;
			McD3CellArrayTranInfo csTranInfo=null;
			long lCount=csOrgTran.GetCount();
			HySDataLinkedList csList=csOrgTran.m_csDataList;
			// The records held before are dropped, so the copy holds the source's records only.
			Clear();
			for(long i=0;i<lCount;i++) {
				csOrgData=(McD3CellArrayTranInfo)csList.GetData(i);
				csTranInfo=NewRecord();
				csTranInfo.CopyData(csOrgData);
				AddRecord(csTranInfo);
			}
			m_csCommonInfo.CopyInfo(csOrgTran.m_csCommonInfo);
			return true;
		}
		///<summary>オリジナルの最新データをモデルへコピーする。<br />
		///Copy of the latest data of the original into the model.<br />
		///</summary>
		///<remarks>中継伝送情報用メソッド</remarks>
		public virtual bool LastDataCopy(McTranInfo csOrgInfo) {
			bool bRet=false;
			McTimeSeriesD3CellArrayTranInfo csTran=csOrgInfo as McTimeSeriesD3CellArrayTranInfo;

			if(csTran==null) {
				return bRet;
			}
			//データの記述割り当てを構成しているデータ数が一致しない場合
			if(m_lDim1!=csTran.m_lDim1 || m_lDim2!=csTran.m_lDim2 || m_lDim3!=csTran.m_lDim3) {
				bRet=CopyInfo(csTran);		//オリジナルの情報全体をモデルへコピーする。
			}
			else {				//メモリ内のトランインフォのデータ記述割り当てが同一の場合
				bRet=true;
				McD3CellArrayTranInfo csSource = null;
				McD3CellArrayTranInfo csAdd = null;
				// Only source records later than this object's last time are counted, so a
				// repeated call copies only new records.
				long lCount = csTran.SetCursorPlus(GetLastTime());
				for (long i = 0; i < lCount;i++) {
                    csSource=csTran.GetCursorData();		//コピー元のデータ取得
					csAdd=NewRecord();					//モデルへのデータ追加先の配置場所を指定する。					
					// Each copy goes into a record from this object's own pool, so no record
					// instance is shared with the source.
					csAdd.CopyInfo(csSource);			//コピー元のデータを、上記の配置場所へ上書きコピーする          
					AddData(csAdd);						//コピーしたデータを、モデルへ追加する。

					csTran.MoveCursorNext();
				}
			}
			return bRet;
		}
		///<summary>中継用設定<br />
		///Establishing information from delivery<br />
		///</summary>
		public virtual void MakeRelayPortDataTransContinuity (McTranInfo csOrgTran ) {
			McTimeSeriesD3CellArrayTranInfo csTranInfo=csOrgTran as McTimeSeriesD3CellArrayTranInfo;
			if(csTranInfo!=null) {
				// The common information is cloned, not shared. A source of another type leaves it
				// unchanged.
				m_csCommonInfo = csTranInfo.GetCommonInf().Clone() as McTranInfoCommon;
			}
		}
		///<summary>伝送情報プロパティを設定します<br />
		///Set information from delivery<br />
		///</summary>
		///<param name="csPropertyInfo">伝送情報プロパティを指定します<br />
		///Establishing information from delivery<br /></param>
		public virtual void SetProperty(McPropertyInfoRoot csPropertyInfo) {
			McCellArrayTranInfoPropertyInfo csProperty = csPropertyInfo as McCellArrayTranInfoPropertyInfo;
			if(csProperty==null) {
				return;
			}
			// A receive pattern replaces the receive object and sets the interpolation type in two
			// places. Without one, the existing receive object keeps being used.
			McTranInfoPattern csReceivePattern=csProperty.GetReceiveTranInfoPattern() as McTranInfoPattern;
			McReceiveCellData csRD=m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
			if(csReceivePattern!=null) {
				m_csCommonInfo.CreateMcReceiveCellData(csProperty);
				csRD=m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
				csRD.SetInterpolateType(csReceivePattern.GetInterpolateType());
				m_csCommonInfo.SetInterpolateType(csReceivePattern.GetInterpolateType());
			}
			// The getter and back-reference are applied to whichever receive object is current.
			csRD.SetCellDataGetter(csProperty.GetCellDataGetter());
			csRD.SetTranInfo(this);
				McTranInfoPattern csSendTranInfoPattern=csProperty.GetSendTranInfoPattern() as McTranInfoPattern;
				if(csSendTranInfoPattern!=null) {
					m_csCellDataKind = csSendTranInfoPattern.GetCellDataCharacteristic();
					m_csCommonInfo.CreateSendCellData(csProperty);
					McSendCellData csSD=m_csCommonInfo.GetSendCellData() as McSendCellData;
					csSD.SetTranInfoPattern(csSendTranInfoPattern);
					csSD.SetID(csSendTranInfoPattern.GetPatternID());
					csSD.SetTranInfo(this);

					long lCellDim2,lCellDim1,lMaterialDim,lElementDim;
					lCellDim2=0;lCellDim1=0;lMaterialDim=0;lElementDim=0;
					csSendTranInfoPattern.GetDimension(
						ref lCellDim2,
						ref lCellDim1,
						ref lMaterialDim,
						ref lElementDim);
					// The grid sizes come from the property, the third one included. The pattern
					// only supplies the element count, and its material dimension value is
					// overwritten.
					lCellDim2=csProperty.GetDim2();
					lCellDim1=csProperty.GetDim1();
					lMaterialDim=csProperty.GetDim3();
					// Re-registering changes the kind for new records only. Records already held
					// keep their old shape.
					Init(lCellDim1,lCellDim2,lMaterialDim,lElementDim);
			}
			m_csCellIDMngData=csProperty.GetCellIDMngData() as HySCellIDManageData;
			// The hold limit is set last, after the kind and cell ID data.
			SetMaxHoldDataNum(csProperty.GetMaxRecordDataNum());
		}
		///<summary>オンライン伝送情報プロパティを設定します<br />
		///Set the online transmission information property<br />
		///</summary>
		///<param name="csPropertyInfo">オンライン伝送情報プロパティを指定します<br />
		///Specify the online transmission information property<br /></param>
		public virtual void SetOnlineProperty(McPropertyInfoRoot csPropertyInfo) {
			//インスタンス作成のみなのでなにもしない
		}
		///<summary>共通セル情報伝送情報クラスを返します<br />
		///Returns the common cell information transmission information class<br />
		///</summary>
		public virtual McTranCommonCellDataIF GetCommonInf() {
			return m_csCommonInfo;
		}
		///<summary>コネクションIDを返します<br />
		///Return the connection ID<br />
		///</summary>
		public virtual HySID GetConnectionID() {
			return m_csCommonInfo.GetConnectionID();
		}
		///<summary>コネクション名を返します<br />
		///Returns the connection name<br />
		///</summary>
		public virtual HySString GetConnectionName() {
			return m_csCommonInfo.GetConnectionName();
		}
		///<summary>上流Respondent要素のＩＤを返します<br />
		///Returns the ID of the upstream Respondent element<br />
		///</summary>
		public virtual HySID GetUpperElementID() {
			return m_csCommonInfo.GetUpperElementID();
		}
		///<summary>下流Respondent要素のＩＤを返します<br />
		///Returns the ID of the downstream Respondent element<br />
		///</summary>
		public virtual HySID GetLowerElementID() {
			return m_csCommonInfo.GetLowerElementID();
		}
		///<summary>上流Respondent要素を返します<br />
		///Returns the upstream Respondent element<br />
		///</summary>
		public virtual McElement GetUpperElement() {
			return m_csCommonInfo.GetUpperElement();
		}
		///<summary>下流Respondent要素を返します<br />
		///Returns the downstream Respondent element<br />
		///</summary>
		public virtual McElement GetLowerElement() {
			return m_csCommonInfo.GetLowerElement();
		}
		///<summary>内挿タイプを設定します<br />
		///Insert the setting type<br />
		///</summary>
		public virtual void SetInterpolateType(InterpolateType eInterpolateType) {
			m_csCommonInfo.SetInterpolateType(eInterpolateType);
		}
		///<summary>内挿タイプを返します<br />
		///Insert the type<br />
		///</summary>
		public virtual InterpolateType GetInterpolateType() {
			return m_csCommonInfo.GetInterpolateType();
		}
		///<summary>受信セル情報クラスを返します<br />
		///Returns the received information cell class<br />
		///</summary>
		public virtual McReceiveCellDataIF GetReceiveCellData() {
			return m_csCommonInfo.GetReceiveCellData();
		}
		///<summary>送信セル情報クラスを返します<br />
		///Returns the cell information class sends<br />
		///</summary>
		public virtual McSendCellDataIF GetSendCellData() {
			return m_csCommonInfo.GetSendCellData();
		}
		///<summary>次元配列を返します<br />
		///Returns the dimension array<br /></summary>
		public virtual long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3) {
			lDim1= GetDimension1();
			lDim2= GetDimension2();
			lDim3= GetDimension3();
			// The return value is the number of grid dimensions in use.
			return 3;
		}
		///<summary>最後のCellArrayデータを返します<br />
		///Returns the last CellArray data<br /></summary>
		public virtual HySCellArray GetLastCellArrayData() {
			// An empty history yields null.
			McD3CellArrayTranInfo csD3CellArrayTran = GetLastData();
			if(csD3CellArrayTran!=null)
				return csD3CellArrayTran.GetLastCellArrayData();
			return null;
		}

		///<summary>種類を返します<br />
		///Returns the type<br />
		///</summary>
		public virtual HySObjectKind GetTranInfoKind() {
			return McTranInfoDefine.D3_CELL_SERIAL;
		}
		#endregion

		#region McTranInfoIFCellType　メンバ

		void McTranInfoIFCellType.SetCellIDMngData(HySCellIDManageData csCellIDMngData) { base.SetCellIDMngData(csCellIDMngData); }
		HySCellIDManageData McTranInfoIFCellType.GetCellIDMngData() { return base.GetCellIDMngData(); }

		#endregion

		#region McTranInfoIFTimeSeriesType　メンバ

		///<summary>時間を含めて、指定した時間より後かどうかを返します<br />
		///Its operational data, whether the time after the specified time<br />
		///</summary>
		bool McTranInfoIFTimeSeriesType.After( HySTime csTime ) { return base.After(csTime); }

		#endregion

}
}
