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
	/// 2次元配列伝送情報クラスを表します。<br />
	/// </summary>
	[Serializable()]
	public class McTimeSeriesD2CellArrayTranInfo :HySTimeSeriesD2CellArrayData, McTranInfo, McTranInfoIFCellType, McTranInfoIFTimeSeriesType {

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
			// Base state is restored first. Every decoded version, known or not, is then set to
			// the current one.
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

		/// <summary>
		/// This is the pool key for this series' records. It is set by Init and by CopyInfo.
		/// </summary>
		protected HySObjectKind m_csRecordKind;
		///<summary>現在デコードしたバージョン<br />
		///Present decoding version<br />
		///</summary>
		private string m_sDecodedVersion;

		///<summary>レコード種別を初期化し、データプールへ登録します<br />
		///Initializes the record kind and registers it in the data pool<br />
		///</summary>
		protected void Init(long lCellDim1,long lCellDim2,long lDataDimInCell) {
			HySString csKindStr;
			// The kind string puts the second dimension before the first, while the record
			// prototype takes them in constructor order. For dimensions 10 by 20 with 3 values per
			// cell the key ends in "[20,10,3]", and every series with the same sizes shares one
			// pool slot.
			csKindStr=new HySString(typeof(McD2CellArrayTranInfo).FullName+
				"["+lCellDim2+","+lCellDim1+","+lDataDimInCell+"]");
			m_csRecordKind=new HySObjectKind(csKindStr);
			// A prototype record is registered under the kind, and NewRecord and TrashData then
			// get and return records of this shape through the pool.
			McTranInfoDataPool.RegisterDataType(m_csRecordKind,new McD2CellArrayTranInfo(lCellDim1,lCellDim2,lDataDimInCell,false));
		}
		
		///<summary>共通情報<br />
		///Common information<br />
		///</summary>
		protected McTranInfoCommon m_csCommonInfo=new McTranInfoCommon();
		///<summary>Creates a new 2D cell array tran info object<br />
		///</summary>
		private McTimeSeriesD2CellArrayTranInfo():base(1,1,1) {
			SetNowVersion();
		}
		///<summary>コンストラクタ<br />
		///Constructor<br />
		///</summary>
		///<param name="csPropertyInfo">2次元セルアレイ伝送情報のプロパティ情報を指定します<br />
		///Specify property information about the 2D cell array transport information<br /></param>
		public McTimeSeriesD2CellArrayTranInfo(McPropertyInfoRoot csPropertyInfo):base(
			((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim1(),
			((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim2(),
			((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell())
		{
			long lDataDimInCell=((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell();
			McTranInfoPattern csPattern=((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetSendTranInfoPattern() as McTranInfoPattern;
			if(csPattern!=null) {
				long lCellDim2=0,lCellDim1=0,lMaterialDim=0;
				// The send pattern's GetDimension takes lDataDimInCell by ref. When a send pattern
				// is set, its per-cell size replaces the property's value before Init below.
				csPattern.GetDimension(ref lCellDim2,ref lCellDim1,ref lMaterialDim,ref lDataDimInCell);
			}
			// The cap must be set before any record is added, because AddData evicts once the
			// count reaches it.
			m_lMaxDataNum=((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetMaxRecordDataNum();
			long lDim1 = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim1();
			long lDim2 = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim2();
			Init( lDim1,lDim2,lDataDimInCell);
			
			//----セルIDの設定----
			SetCellIDMngData(((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetCellIDMngData() as HySCellIDManageData);

			// The receive side is created from the property and pointed back at this object, so it
			// can read this series.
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
		///<param name="lDataDimInCell">データの次元の要素数を指定します<br />
		///Specify the number of elements of the dimension of the data<br /></param>
		///<param name="lMaxDataNum">管理する時系列データ数の最大数を指定します<br />
		///Specifies the maximum number of time-series data count to manage<br /></param>
		protected McTimeSeriesD2CellArrayTranInfo(long lCellDim1,long lCellDim2,long lDataDimInCell,long lMaxDataNum):base(lCellDim1,lCellDim2,lDataDimInCell) {
			Init(lCellDim1,lCellDim2,lDataDimInCell);
			m_lMaxDataNum=lMaxDataNum;
			SetNowVersion();
		}
		///<summary>HySDataCharacteristicInCell型オブジェクトを設定します<br />
		///Set the HySDataCharacteristicInCell type object<br />
		///</summary>
		public override void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara) {
			base.SetCellDataCharacteristic(csCellChara);
			// The characteristic is kept both in the base data and in the common information
			// passed on the connection.
			m_csCommonInfo.SetCellDataCharacteristic(csCellChara);
		}

		#region レコードデータの操作
		///<summary>インスタンスを生成し、返します<br />
		///Generate and returns the instance<br />
		///</summary>
		public McD2CellArrayTranInfo NewRecord() {
			return (McD2CellArrayTranInfo)McTranInfoDataPool.GetNewData(m_csRecordKind);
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
			// A record of another type gives null here, and the GetLastTime call below then throws
			// after the record has already been appended.
			McD2CellArrayTranInfo csRecord=csAddRecord as McD2CellArrayTranInfo;
			long lDataNum=GetCount();
			// When the history already holds the cap and the receiver has read up to the second
			// record's time, the oldest record (index 0) is removed and handed back to the pool
			// before the new one is appended. With a cap of 3 and three records held, adding a
			// fourth drops the first and leaves three; records the receiver still needs are kept.
			if(lDataNum>=m_lMaxDataNum && m_csCommonInfo.IsReadPast(GetData(1).GetLastTime())) {
				// The removed record is returned to the pool, so callers must not keep references
				// to old records after adding new ones.
				McD2CellArrayTranInfo csOldest=(McD2CellArrayTranInfo)m_csDataList.RemoveData(0);
				McTranInfoDataPool.TrashData(m_csRecordKind,csOldest);
			}
			m_csDataList.AddLast(csRecord);
			// The series' last time follows the record just appended, not the latest time among
			// all records, so records are expected to arrive in time order.
			SetLastTime(csRecord.GetLastTime());
		}
		///<summary>情報を末尾に追加します<br />
		///Add information to the end<br />
		///</summary>
		public void AddRecord(McD2CellArrayTranInfo csRecord) {
			AddData(csRecord);
		}
		///<summary>末尾からデータを削除して返します<br />
		///Delete the data from the end and returns<br />
		///</summary>
		public McD2CellArrayTranInfo RemoveLastData() {
			return (McD2CellArrayTranInfo)base.RemoveLastData();
		}
		///<summary>カーソル位置のデータを返します<br />
		///Returns data at the cursor position<br />
		///</summary>
		public McD2CellArrayTranInfo GetCursorData() {
			return (McD2CellArrayTranInfo)base.GetCursorData();
		}

		#endregion

		#region データの取得

		///<summary>ストックされているデータのうち、最後のデータを返します <br />
		///Of the stock is to return the last data item<br />
		///</summary>  
		public McD2CellArrayTranInfo GetLastData() {
			return (McD2CellArrayTranInfo)base.GetLastData();
		}
		///<summary>指定した順位のデータを返します <br />
		///Returns the data of the specified order<br />
		///</summary> 
		public McD2CellArrayTranInfo GetData(long lOrderNum) {
			return (McD2CellArrayTranInfo)base.GetData(lOrderNum);
		}
		#endregion

		#region McTranInfo メンバ

		///<summary>時系列２次元セルアレイ伝送情報クラスと同じ型かどうかを返します <br />
		///Returns whether the given information is of the same type as the time-series two-dimensional cell array transmission information class<br />
		///</summary>  
		public virtual bool SameKind (McTranInfo csTranInfo) {
			bool bSameKind=false;
			// Any subclass instance also counts as the same kind. Null gives false.
			if(csTranInfo!=null && csTranInfo is McTimeSeriesD2CellArrayTranInfo) {
				bSameKind= true;
			}
			return bSameKind;
		}
		///<summary>伝送情報の複製を返します<br />
		///Returns a copy of the transmission information<br />
		///</summary>
		public virtual McTranInfo Clone() {
			// The private constructor builds a 1 by 1 grid with 1 value per cell. CopyInfo then
			// takes the source's grid size, kind, cap and records.
			McTimeSeriesD2CellArrayTranInfo csRet=new McTimeSeriesD2CellArrayTranInfo();
			csRet.CopyInfo(this);
			return csRet;
		}
		///<summary>データを公開しているプロパティの値を元に戻します<br />
		///Returns the value of the property that expose the data<br />
		///</summary>
		public virtual void ResetData() {
			// Clear affects the held records only. The kind, cap and common information stay as
			// they are.
			Clear();
		}
		///<summary>渡された伝送情報の各メンバ値を取得し、オブジェクトにセットします<br />
		///Retrieve each member value of the transmission information provided to set the object<br />
		///</summary>
		///<remarks>Clone指すところの一部を代替っています</remarks>
		public virtual bool CopyInfo(McTranInfo csOrgInfo) {
			McTimeSeriesD2CellArrayTranInfo csOrgTran=csOrgInfo as McTimeSeriesD2CellArrayTranInfo;
			if(csOrgTran==null) {
				return false;
			}
			// The record kind is rebuilt from the source's kind string. Later NewRecord and
			// TrashData calls then use the source's pool slot, which has the source's dimensions.
			m_csRecordKind = new HySObjectKind(csOrgTran.m_csRecordKind.GetString());
			m_lMaxDataNum = csOrgTran.m_lMaxDataNum;
			m_lDim1 = csOrgTran.m_lDim1;
			m_lDim2 = csOrgTran.m_lDim2;
			m_lDataDimInCell = csOrgTran.m_lDataDimInCell;
			McD2CellArrayTranInfo csOrgData=null;
			McD2CellArrayTranInfo csTranInfo=null;
			long lCount=csOrgTran.GetCount();
			HySDataLinkedList csList=csOrgTran.m_csDataList;
			// The records held before are dropped, so the copy holds the source's records only.
			Clear();
			for(long i=0;i<lCount;i++) {
				csOrgData=(McD2CellArrayTranInfo)csList.GetData(i);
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
			McTimeSeriesD2CellArrayTranInfo csTran=csOrgInfo as McTimeSeriesD2CellArrayTranInfo;

			if(csTran==null) {
				return bRet;
			}
			//データの記述割り当てを構成しているデータ数が一致しない場合
			if(m_lDim1!=csTran.m_lDim1 || m_lDim2!=csTran.m_lDim2 ) {
				bRet=CopyInfo(csTran);		//オリジナルの情報全体をモデルへコピーする。
			}
			else {				//メモリ内のトランインフォのデータ記述割り当てが同一の場合
				bRet=true;
				McD2CellArrayTranInfo csSource = null;
				McD2CellArrayTranInfo csAdd = null;
				// Only source records later than this object's current last time are counted, so
				// records copied on an earlier call are not copied again. The loop walks that many
				// records from the source cursor.
				long lCount = csTran.SetCursorPlus(GetLastTime());
				for (long i = 0; i < lCount;i++) {
                    csSource=csTran.GetCursorData();		//コピー元のデータ取得
					csAdd=NewRecord();					//モデルへのデータ追加先の配置場所を指定する。					
					// A fresh pooled record is filled and appended, so this object never shares
					// record instances with the source. Records from the source's pool therefore
					// never reach this object's pool through AddData eviction.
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
			McTimeSeriesD2CellArrayTranInfo csTranInfo=csOrgTran as McTimeSeriesD2CellArrayTranInfo;
			if(csTranInfo!=null) {
				// The connection settings are replaced by a clone of the source's common
				// information, so later changes on either side do not reach the other. A source of
				// another type leaves them unchanged.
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
			// A receive pattern rebuilds the receive side and sets the interpolation type on both
			// it and the common information. Without a receive pattern the existing receive object
			// is reused as it is.
			McTranInfoPattern csReceivePattern=csProperty.GetReceiveTranInfoPattern() as McTranInfoPattern;
			McReceiveCellData csRD=m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
			if(csReceivePattern!=null) {
				m_csCommonInfo.CreateMcReceiveCellData(csProperty);
				csRD=m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
				csRD.SetInterpolateType(csReceivePattern.GetInterpolateType());
				m_csCommonInfo.SetInterpolateType(csReceivePattern.GetInterpolateType());
			}
			// The data getter and the back-reference are set in both cases, because the receive
			// object may have just been replaced.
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
					// Only the per-cell element count comes from the send pattern. The grid sizes
					// are taken from the property, and the pattern's own grid values are
					// discarded.
					lCellDim2=csProperty.GetDim2();
					lCellDim1=csProperty.GetDim1();
					// Init re-registers the record kind, so records created after this call use
					// the new shape. Records already held keep the shape they had.
					Init(lCellDim1,lCellDim2,lElementDim);
			}
			m_csCellIDMngData=csProperty.GetCellIDMngData() as HySCellIDManageData;
			// The hold limit is applied last, after the kind and cell ID data are in place.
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
			// The third dimension is always 0 here. The return value is the number of dimensions
			// in use.
			lDim3= 0;
			return 2;
		}
		///<summary>最後のCellArrayデータを返します<br />
		///Returns the last CellArray data<br /></summary>
		public virtual HySCellArray GetLastCellArrayData() {
			// With no records held this returns null instead of throwing.
			McD2CellArrayTranInfo csD2CellArrayTran = GetLastData();
			if(csD2CellArrayTran!=null)
				return csD2CellArrayTran.GetLastCellArrayData();
			return null;
		}

		///<summary>種類を返します<br />
		///Returns the type<br />
		///</summary>
		public virtual HySObjectKind GetTranInfoKind() {
			return McTranInfoDefine.D2_CELL_SERIAL;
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
