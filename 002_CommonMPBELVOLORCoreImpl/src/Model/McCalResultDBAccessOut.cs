/*
 * Buffers simulation results from a single input port and writes them to a database in batches.
 * Each Calculate call copies the records that are newer than the last processed time into a
 * time-series buffer, storing one record and then skipping the number set by the thin-out size.
 * When the buffer reaches the store size, RegisterData splits it into one series per data kind,
 * keys each with project, lot, element and sequence data, and registers them all in one call.
 * SuspendCalculation and CompleteCalculation flush whatever remains, and FileOUT/FileIN save and
 * restore the buffer, counters, last time, data type and dimensions.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSDBA;
using CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.BELVOLOR.CoreImpl.Data.FileIO;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.BELVOLOR.CoreImpl.Data.ProjectCtl;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Controller;
using CommonMP.BELVOLOR.CoreImpl.Properties;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
	/// <summary>
	/// シミュレーション演算結果DB書き込み用のモデル
	/// </summary>
	public class McCalResultDBAccessOut : McIOCtlModlBase
	{
		#region プロパティキー名　定数定義

		/// <summary>
		/// 演算結果格納サイズプロパティキー名
		/// </summary>
		public static readonly string MODEL_DBACCESS_OUT_STOREDATA_SIZE_KEY = "StoreDataSize";

		/// <summary>
		/// 演算結果格納サイズプロパティキー名
		/// </summary>
		public static readonly string MODEL_DBACCESS_OUT_STOREDATA_SIZE_NAME = BelvolorImplResources.MODEL_DBACCESS_OUT_STOREDATA_SIZE_NAME;

		/// <summary>
		/// 間引きサイズプロパティキー名
		/// </summary>
		public static readonly string MODEL_DBACCESS_OUT_THIN_OUT_SIZE_KEY = "ThinOutSize";

		/// <summary>
		/// 間引きサイズプロパティキー名
		/// </summary>
		public static readonly string MODEL_DBACCESS_OUT_THIN_OUT_SIZE_NAME = BelvolorImplResources.MODEL_DBACCESS_OUT_THIN_OUT_SIZE_NAME;


		/// <summary>
		/// 演算結果格納サイズのデフォルト値
		/// 保存用のデータ容量は、格納サイズ×間引きサイズ分。
		/// </summary>
		public static readonly long DEFAULT_STOREDATA_SIZE = 100;

		/// <summary>
		/// 間引きサイズのデフォルト値
		/// 保存用のデータ容量は、格納サイズ×間引きサイズ分。
		/// </summary>
		public static readonly long DEFAULT_THIN_OUT_SIZE = 30;

		#endregion

		/// <summary>
		/// クラス名
		/// </summary>
		private static readonly string CLASS_NAME = "McCalResultDBAccessOut";


		#region フィールド

		/// <summary>
		/// データベースアクセス
		/// </summary>
		protected HySCommonDBA m_csDBAccess;

		/// <summary>
		/// シミュレーション  データコンテナ
		/// </summary>
		protected HySSimulationDataContainer m_csDataContainer;

		/// <summary>
		/// 演算結果格納サイズ
		/// </summary>
		protected long m_lStoreDataMaxSize;

		/// <summary>
		/// 間引きサイズ
		/// </summary>
		protected long m_lThinOutDataSize;

		/// <summary>
		/// 最終時間
		/// </summary>
		protected HySTime m_csLastTime = HySTime.DEFAULT_TIME.Clone();

		/// <summary>
		/// 最終データのバックアップ
		/// </summary>
		protected HySTimeRecordIF m_csLastDataBackUp;

		/// <summary>
		/// 格納データ
		/// </summary>
		protected HySTimeSeriesBase m_csStoreData;

		/// <summary>
		/// DBのDATA_TYPE用データ
		/// </summary>
		protected HySObjectKind m_csStoreDataType;

		/// <summary>
		/// 格納データの次元数リスト
		/// 配列の[0]を１次元、[1]を２次元、[2]を３次元としています
		/// </summary>
		protected HySLong[] m_csStoreDataDimentionList;

		/// <summary>
		/// 演算結果登録数
		/// </summary>
		protected long m_lCalResultRegistNo;

		/// <summary>
		/// 間引きカウント数
		/// </summary>
		protected long m_lThinOutDataCount;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public McCalResultDBAccessOut()
		{
			// The DB access object is created once per instance and kept for its whole lifetime;
			// neither Initialize nor OnlineInitialize replaces it.
			m_csDBAccess = new HySCalResultDataDBA();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="csInitialData">初期化データ</param>
		/// <returns>true:初期化成功, false:初期化失敗</returns>
		protected override bool Initialize(ref McPropertyInfoRoot csInitialData)
		{
			// A null buffer makes the next Calculate rebuild it from the current input through
			// CreateStoreData, which also sets the data type and dimensions used as DB keys.
			m_csStoreData = null;
			m_csStoreDataType = null;
			// Each of the three slots must hold an object even for 1-D or 2-D data, because
			// CreateStoreData fills them by reference and CreateBaseStockData writes all three as
			// key values.
			m_csStoreDataDimentionList = new HySLong[3];
			for (int i = 0; i < m_csStoreDataDimentionList.Length; i++)
			{
				m_csStoreDataDimentionList[i] = new HySLong(0);
			}
			m_lCalResultRegistNo = 0;
			// Starting the count at the thin-out size lets the first record pass the >= test in
			// Calculate and be stored. With size 30, record 1 is stored, records 2 to 31 are
			// skipped (count 0 to 30), and record 32 is stored, so one record in every 31 is kept.
			m_lThinOutDataCount = m_lThinOutDataSize;
			// With the default time as the last time, the input's newest time is normally after
			// it, so the first Calculate processes the input from its start.
			m_csLastTime.SetTime(HySTime.DEFAULT_TIME);
			m_csLastDataBackUp = null;
			return true;
		}

		/// <summary>
		/// 受信接続チェック
		/// </summary>
		/// <param name="csErrorInf">チェックエラー情報</param> 
		/// <returns>結果:true終了、false終了なし</returns>
		protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf)
		{
			// Reports an error unless there is exactly one input, its exact type is in the list
			// below, a cell data characteristic is set, and no data kind appears twice.
			bool bResult = true;

			// 受信可能データ型一覧を作成
			Type[] stAcceptDataType = new[]{
				typeof(McD1CellArrayTranInfo),
				typeof(McD2CellArrayTranInfo),
				typeof(McD3CellArrayTranInfo),
				typeof(McTimeSeriesSingleCellTranInfo),
				typeof(McTimeSeriesD1CellArrayTranInfo),
				typeof(McTimeSeriesD2CellArrayTranInfo),
				typeof(McTimeSeriesD3CellArrayTranInfo),
				typeof(McGeoDim2MeshTranInfo),
				typeof(McGeoDim3MeshTranInfo),
				typeof(McTimeSeriesGeoD2MeshTranInfo),
				typeof(McTimeSeriesGeoD3MeshTranInfo),
			};

			// 受信データ数チェック
			if (m_lInputDataNum != 1)
			{
				csErrorInf.AddCheckErrorData(m_csElement.GetID(), McModelLibraryDefine.HYM_MODEL_CALRESULT_DBA_OUT, "Element need only one Recieve Port.");
				bResult = false;
			}
			else
			{
				// 受信データ型チェック
				bool bIsAcceptableValue = false;
				// The match uses Type.Equals, so only the exact listed types are accepted and
				// subclasses of them are rejected.
				Type csSrcType = m_csInputData[0].GetType();
				foreach (var stType in stAcceptDataType)
				{
					if (stType.Equals(csSrcType))
					{
						bIsAcceptableValue = true;
						break;
					}
				}

				if (bIsAcceptableValue == false)
				{
					csErrorInf.AddCheckErrorData(m_csElement.GetID(), McModelLibraryDefine.HYM_MODEL_CALRESULT_DBA_OUT, "Unexpected send data type.");
					bResult = false;
				}
				else
				{
					// 受信データの内容チェック
					// 受信したデータの位置情報が登録されているか
					if (((McTranInfoIFCellType)m_csInputData[0]).GetCellDataCharacteristic() == null)
					{
						csErrorInf.AddCheckErrorData(m_csElement.GetID(), McModelLibraryDefine.HYM_MODEL_CALRESULT_DBA_OUT, "Not set CellDataCharacteristic.");
						bResult = false;
					}
					else
					{
						// データ分類重複がないかチェック
						HySDataCharacteristicInCell csCellData = ((McTranInfoIFCellType)m_csInputData[0]).GetCellDataCharacteristic();
						// Each kind is compared with every kind, including itself, so one match is
						// expected. A second match adds an error, and the outer loop stops after
						// the first kind found repeated.
						for (long i = 0; i < csCellData.GetDataNumber(); i++)
						{
							long lAppearanceCount = 0;
							HySObjectKind csKind = null;
							csKind = csCellData.GetDataKind(i);
							for (long n = 0; n < csCellData.GetDataNumber(); n++)
							{
								if (csCellData.GetDataKind(n) == csKind)
								{
									lAppearanceCount++;
									if (lAppearanceCount > 1)
									{
										csErrorInf.AddCheckErrorData(m_csElement.GetID(), McModelLibraryDefine.HYM_MODEL_CALRESULT_DBA_OUT, "Receive data classification repeats.");
										bResult = false;
									}
								}
							}

							if (bResult == false)
							{
								break;
							}
						}
					}
				}
			}
			return bResult;
		}

		/// <summary>
		/// 送信接続チェック
		/// </summary>
		/// <param name="csErrorInf">チェックエラー情報</param> 
		/// <returns>結果:true終了、false終了なし</returns>
		protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf)
		{
			bool bResult = true;

			// Any send port is an error, because this model only writes to the database and
			// produces no output data.
			if (m_lOutputDataNum > 0)
			{
				csErrorInf.AddCheckErrorData(m_csElement.GetID(), McModelLibraryDefine.HYM_MODEL_CALRESULT_DBA_OUT, "Element must not have Send Ports.");
				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// データ融合
		/// </summary>
		/// <returns>待機状態</returns>
		protected override long DataFusion()
		{
			// There is no data to merge, so this always returns the normal result.
			return McDefine.CALCULATION_NORMAL_RETURN;
		}

		/// <summary>
		/// 演算処理
		/// </summary>
		/// <param name="csInputDataList">演算対象のデータリスト</param>
		/// <returns>演算結果</returns>
		public override long Calculate(ref HySDataLinkedList csInputDataList)
		{
			base.Calculate(ref csInputDataList);

			// The buffer is built on the first Calculate after Initialize. A buffer restored by
			// FileIN is kept as it is, together with its restored type and dimensions.
			if (m_csStoreData == null)
			{
				// 格納用インスタンス生成
				m_csStoreData = CreateStoreData(m_csInputData[0], m_lStoreDataMaxSize);
			}

			// Each pass consumes one record, and GetReceiveData advances m_csLastTime to that
			// record's time. The loop therefore ends once m_csLastTime reaches the input's newest
			// time. A single-record input runs the loop once per new time.
			HySTime csOutputLastTime = GetTranInfoLastTime(m_csInputData[0]);
			while (csOutputLastTime.After(m_csLastTime))
			{
				HySTimeRecordIF csCalResult = GetReceiveData(m_csInputData[0]);

				// 時間で間引く
				if (m_lThinOutDataCount >= m_lThinOutDataSize)
				{
					AddStoreData(csCalResult);
					m_lThinOutDataCount = 0;
				}
				else
				{
					m_csLastDataBackUp = csCalResult;
					m_lThinOutDataCount++;
				}

				// 格納結果が規定数までたまってるかチェック
				if (m_csStoreData.GetCount() >= m_lStoreDataMaxSize)
				{
					if (RegisterData() == false)
					{
						return McDefine.CALCULATION_FORCE_STOP_RETURN;
					}
				}
			}
			return McDefine.CALCULATION_NORMAL_RETURN;
		}

		/// <summary>
		/// 演算結果格納用のデータを生成して返す
		/// </summary>
		/// <param name="csTranInfo">演算結果表データ</param>
		/// <param name="lStoreDataMaxSize">格納データサイズ</param>
		/// <returns>格納用データ</returns>
		protected virtual HySTimeSeriesBase CreateStoreData(McTranInfo csTranInfo, long lStoreDataMaxSize)
		{
			// The branch is chosen by the input's class. Single-record inputs are cast to their
			// record type and series inputs to their series type before being passed to the
			// constructor, and the DB data type is recorded alongside.
			HySTimeSeriesBase csStoreData = null;
			if (csTranInfo is McD1CellArrayTranInfo)
			{
				csStoreData = new HySTimeSeriesD1CellArrayData((HySD1CellArrayData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D1_CELL_SERIAL;
			}
			else if (csTranInfo is McD2CellArrayTranInfo)
			{
				csStoreData = new HySTimeSeriesD2CellArrayData((HySD2CellArrayData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D2_CELL_SERIAL;
			}
			else if (csTranInfo is McD3CellArrayTranInfo)
			{
				csStoreData = new HySTimeSeriesD3CellArrayData((HySD3CellArrayData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D3_CELL_SERIAL ;
			}
			else if (csTranInfo is McTimeSeriesSingleCellTranInfo)
			{
				// A single-cell time series is stored as a 1-D cell-array series with the D1 data
				// type.
				csStoreData = new HySTimeSeriesD1CellArrayData((HySTimeSeriesD1CellArrayData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D1_CELL_SERIAL;
			}
			else if (csTranInfo is McTimeSeriesD1CellArrayTranInfo)
			{
				csStoreData = new HySTimeSeriesD1CellArrayData((HySTimeSeriesD1CellArrayData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D1_CELL_SERIAL;
			}
			else if (csTranInfo is McTimeSeriesD2CellArrayTranInfo)
			{
				csStoreData = new HySTimeSeriesD2CellArrayData((HySTimeSeriesD2CellArrayData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D2_CELL_SERIAL;
			}
			else if (csTranInfo is McTimeSeriesD3CellArrayTranInfo)
			{
				csStoreData = new HySTimeSeriesD3CellArrayData((HySTimeSeriesD3CellArrayData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D3_CELL_SERIAL;
			}
			else if (csTranInfo is McGeoDim2MeshTranInfo)
			{
				csStoreData = new HySGeoDim2MeshSerialData((HySGeoDim2MeshData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D2_GIS_MESH_SERIAL;
			}
			else if (csTranInfo is McGeoDim3MeshTranInfo)
			{
				csStoreData = new HySGeoDim3MeshSerialData((HySGeoDim3MeshData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D3_GIS_MESH_SERIAL;
			}
			else if (csTranInfo is McTimeSeriesGeoD2MeshTranInfo)
			{
				csStoreData = new HySGeoDim2MeshSerialData((HySGeoDim2MeshSerialData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D2_GIS_MESH_SERIAL;
			}
			else if (csTranInfo is McTimeSeriesGeoD3MeshTranInfo)
			{
				csStoreData = new HySGeoDim3MeshSerialData((HySGeoDim3MeshSerialData)csTranInfo);
				m_csStoreDataType = HySDataKindDefine.D3_GIS_MESH_SERIAL;
			}

			// データ次元数取得
			McTranInfoIFCellType csCellTranInfo = (McTranInfoIFCellType)csTranInfo;
			// The sizes are written straight into the HySLong objects of
			// m_csStoreDataDimentionList. The same objects later become the DATA_DIM1 to DATA_DIM3
			// key values.
			csCellTranInfo.GetDimension(ref m_csStoreDataDimentionList[0].m_lValue, ref m_csStoreDataDimentionList[1].m_lValue, ref m_csStoreDataDimentionList[2].m_lValue);

			// The buffer is emptied so that only records added through AddStoreData are counted.
			// Its capacity is then set to the store size, which is also the count that triggers
			// RegisterData in Calculate.
			csStoreData.Clear();
			csStoreData.SetMaxHoldDataNum(lStoreDataMaxSize);
			return csStoreData;
		}

		/// <summary>
		/// 演算結果のデータ種別からデータの最終時間を返す
		/// </summary>
		/// <param name="csTranInfo">演算結果データ種別</param>
		/// <returns>演算結果データの最終時間</returns>
		protected virtual HySTime GetTranInfoLastTime(McTranInfo csTranInfo)
		{
			HySTime csLastTime = null;
			// 受信データ種別ごとに演算結果表の最終時間を取得
			if (csTranInfo is HySTimeSeriesBase)
			{
				csLastTime = ((HySTimeSeriesBase)csTranInfo).GetLastTime();
			}
			else
			{
				csLastTime = ((HySTimeRecordIF)csTranInfo).GetLastTime();
			}
			return csLastTime;
		}

		/// <summary>
		/// 演算結果を受信データから取得する
		/// </summary>
		/// <param name="csTranInfo">演算結果データ種別</param>
		/// <returns>受信データから取得した演算結果</returns>
		protected virtual HySTimeRecordIF GetReceiveData(McTranInfo csTranInfo)
		{
			HySTimeRecordIF csCalResult = null;
			//演算結果表モデルの演算結果データ上の最終処理済時間をカーソル移動の基準にする
			if (csTranInfo is HySTimeSeriesBase)
			{
				// Setting the cursor just past m_csLastTime makes each call return the next
				// unprocessed record, one step at a time.
				HySTimeSeriesBase csCalData = (HySTimeSeriesBase)csTranInfo;
				csCalData.SetCursorPlus(m_csLastTime);	// 最終時間の次からを指定
				csCalResult = csCalData.GetCursorData();	// カーソル指定データを取得
			}
			else
			{
				csCalResult = (HySTimeRecordIF)csTranInfo;
			}
			// 演算結果の最終時間を保持
			m_csLastTime.SetTime(csCalResult.GetLastTime());
			return csCalResult;
		}

		/// <summary>
		/// 演算結果格納データにデータを追加する
		/// </summary>
		/// <param name="csRecord">追加するデータ</param>
		protected virtual void AddStoreData(HySTimeRecordIF csRecord)
		{
			// 格納していないデータタイプの場合は、入力データ複製
			if (IsGeoMeshSerial(m_csStoreData) == false)
			{
				// The buffer creates an empty record of its own kind and fills it with CopyData.
				// The buffer's class decides whether cell-array or mesh record types are used.
				HySCellArray csStoreRecord = (HySCellArray)m_csStoreData.CreateNewRecord();
				csStoreRecord.CopyData((HySCellArray)csRecord);
				m_csStoreData.AddData(csStoreRecord);
			}
			else
			{
				HySGeoMesh csStoreRecord = (HySGeoMesh)m_csStoreData.CreateNewRecord();
				csStoreRecord.CopyData((HySGeoMesh)csRecord);
				m_csStoreData.AddData(csStoreRecord);
			}
			// The backup is cleared after every add. ForceRegistration therefore re-adds only a
			// record that was skipped after the last stored one, and never stores the same one
			// twice.
			m_csLastDataBackUp = null;
		}

		/// <summary>
		/// 計算中断
		/// </summary>
		/// <returns>正常終了</returns>
		public override bool SuspendCalculation()
		{
			// Suspension writes the partial buffer in the same way as completion does.
			return ForceRegistration();
		}

		/// <summary>
		/// 計算終了
		/// </summary>
		/// <returns>正常終了</returns>
		public override bool CompleteCalculation()
		{
			return ForceRegistration();
		}

		/// <summary>
		/// 強制的にDB登録する
		/// </summary>
		/// <returns>登録結果</returns>
		protected virtual bool ForceRegistration()
		{
			// 最終受信データもDB登録する場合
			if (m_csLastDataBackUp != null)
			{
				// The last skipped record is appended so that the newest received time step also
				// reaches the database.
				AddStoreData(m_csLastDataBackUp);
			}

			bool bResult = true;
			// An empty or not yet created buffer is not written, so no sequence number is used up
			// by an empty batch.
			if (m_csStoreData != null && m_csStoreData.GetCount() > 0)
			{
				bResult = RegisterData();
			}
			return bResult;
		}

		/// <summary>
		/// 格納したデータをデータベースに登録する
		/// </summary>
		/// <returns>登録処理結果</returns>
		protected virtual bool RegisterData()
		{
			// The method name is captured only for the debug log messages below.
			string strCurMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

			HySStockDataList csStockList = new HySStockDataList();
			// 格納するデータの基本情報を作成
			HySStockData csStockBase = CreateBaseStockData();

			// 演算結果を分類ごとにDB登録形式に変換
			// 登録形式でデータコンテナに格納
			HySDataCharacteristicInCell csCharaIncell = ((McTranInfoIFCellType)m_csInputData[0]).GetCellDataCharacteristic();

			// One stock entry is made per data kind. Each entry starts as a clone of the base
			// info, so all entries in a batch share the same key values.
			for (long i = 0; i < csCharaIncell.GetDataNumber(); i++)
			{
				// 基本情報格納用データ（パラメータキー情報はデータ種別ごとに同じになる。）
				HySStockData csStock = (HySStockData)csStockBase.Clone();

				HySObjectKind kind = GetSingleDataKind(csCharaIncell, i);
				// An unsupported kind aborts the whole batch before anything is written. The
				// buffer is not cleared, the sequence number is unchanged, and Calculate returns
				// force-stop.
				if (kind == null)
				{
					McLog.DebugOut(m_csSimTime, m_csElement.GetID(), CLASS_NAME, strCurMethodName, "非対応のデータ種別識別子です。");
					return false;
				}

				// データの種類
				csStock.SetDataKind(kind);
				csStock.SetData(CreateSingleKindData(i));
				csStockList.AddLast(csStock);
			}

			// DB登録
			if (m_csDBAccess.RegisterNew(csStockList) == false)
			{
				McLog.DebugOut(m_csSimTime, m_csElement.GetID(), CLASS_NAME, strCurMethodName, "演算結果のDB登録処理が失敗しました。");
				return false;
			}

			// 次データ用の格納先用意
			m_csStoreData.Clear();

			// 格納した分カウントアップ
			m_lCalResultRegistNo++;

			return true;
		}

		/// <summary>
		/// 格納するデータの基本情報を作成して返す
		/// </summary>
		/// <returns>格納するデータの基本情報</returns>
		protected virtual HySStockData CreateBaseStockData()
		{
			// Project and lot info come from the container given to SetSimDataContainer, which
			// must have been set before the first registration.
			HySID csElementID = (HySID)((McCmnElement)m_csElement).GetID();
			HySString csElementName = ((McCmnElement)m_csElement).GetElementName();
			// プロジェクト管理情報取得
			McProjectInfData csProjectInfo = (McProjectInfData)m_csDataContainer.GetData(McDefine.HYM_DATA_PROJECT_INFO);
			// 計算対象ロット情報取得
			HySCalcLotInfo csCalcLotInfo = (HySCalcLotInfo)m_csDataContainer.GetData(HySCalcLotInfo.DATA_KEY_CALC_LOT);

			// 格納するデータの基本情報を作成
			HySStockData csStockBase = new HySStockData( McDefine.SIMULATOR_KIND, csProjectInfo.GetProjectID() );

			// パラメータ用キー情報作成
			HySDataHashTable csKeyData = new HySDataHashTable();
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.PROJECT_NAME, csProjectInfo.GetProjectName());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.MANAGER_NAME, csProjectInfo.GetAdminName());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.MODEL_CALC_TYPE, csProjectInfo.GetModelCalcType());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.MODEL_SITUATION, csProjectInfo.GetModelSituation());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.MODEL_SUBJECT, csProjectInfo.GetModelSubject());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.MODEL_TARGET, csProjectInfo.GetModelTarget());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.MODEL_TYPE, csProjectInfo.GetModelType());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.ELEMENT_ID, csElementID);
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.ELEMENT_NAME, csElementName);
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.DATA_TYPE, m_csStoreDataType);
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.DATA_DIM1, m_csStoreDataDimentionList[0]);
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.DATA_DIM2, m_csStoreDataDimentionList[1]);
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.DATA_DIM3, m_csStoreDataDimentionList[2]);
			// 計算対象ロットIDを登録
			csKeyData.AddObject(HySQueryFieldNames.LOT_ID, csCalcLotInfo.GetCalcLotID());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.CALC_EXEC_DATE, csCalcLotInfo.GetCalcExecDate());
			csKeyData.AddObject(HySCalResultDataQueryFieldNames.CALC_RESULT_SEQNO, new HySLong( m_lCalResultRegistNo ));
			// The lot ID and element ID are joined with "/", so every batch of this element in one
			// lot shares this ID, while CALC_RESULT_SEQNO tells the batches apart.
			csKeyData.AddObject(HySCalResultMetaKeyDefines.CALC_RESULT_ID, new HySID(csCalcLotInfo.GetCalcLotID() + "/" + csElementID));

			csStockBase.SetKeyInfo(csKeyData);
			csStockBase.SetPeservedPeriod(HySStockData.PeservedPeriod.ARBITRARY);	// 任意バックアップ保存

			return csStockBase;
		}

		/// <summary>
		/// 引数で与えたデータがGISMeshデータのシリアルデータかどうか
		/// </summary>
		/// <param name="csTimeSeriesData">判定するデータ</param>
		/// <returns>GISMeshデータのシリアルデータかどうか</returns>
		protected bool IsGeoMeshSerial( HySTimeSeriesBase csTimeSeriesData )
		{
			// True only for mesh-series buffers. Callers treat every other buffer as a cell-array
			// series.
			return csTimeSeriesData is HySGeoMeshSerial;
		}

		/// <summary>
		/// 作成する単一種別データのデータ種別IDを返します。
		/// </summary>
		/// <param name="csCharaIncell">格納データのセル内データ特性</param>
		/// <param name="lDataIndex">格納データのデータ種インデックス</param>
		/// <returns>単一種別データのデータ種別ID</returns>
		protected virtual HySObjectKind GetSingleDataKind(HySDataCharacteristicInCell csCharaIncell, long lDataIndex)
		{
			HySObjectKind csKind = null;
			// 格納していないデータタイプの場合は、入力データを複製
			if (IsGeoMeshSerial(m_csStoreData) == false)
			{
				// Cell data keeps a clone of the kind from the characteristic. Mesh data maps it
				// through GetGISDataKind, and a null result is what RegisterData rejects.
				csKind = csCharaIncell.m_csDataKind[lDataIndex].Clone();
			}
			else
			{
				csKind = HySDataKindDefine.GetGISDataKind(csCharaIncell.m_csDataKind[lDataIndex]);
			}
			return csKind;
		}

		/// <summary>
		/// データ種別ごとのデータを生成して返す
		/// </summary>
		/// <param name="lDataIndex">データ番号（何番目の種別のデータかを表す番号。演算結果の種類が VAL1,VAL2,VAL3 だったら、VAL1のデータなら0、VAL2のデータなら1、VAL3のデータなら2。）</param>
		/// <returns>データ種別ごとのデータ</returns>
		protected virtual HySTimeSeriesBase CreateSingleKindData(long lDataIndex)
		{
			HySTimeSeriesBase csSingleKindData = null;
			// 格納していないデータタイプの場合は、入力データ複製
			if (IsGeoMeshSerial(m_csStoreData) == false)
			{
				// This extracts a series holding only the value at position lDataIndex from each
				// buffered record, giving one series per kind for registration.
				csSingleKindData = ((HySTimeSeriesCellArray)m_csStoreData).CreateSingleDataCellArray(lDataIndex);
			}
			else
			{
				csSingleKindData = ((HySGeoMeshSerial)m_csStoreData).CreateSingleDataMeshSerial(lDataIndex);
			}
			return csSingleKindData;
		}

		/// <summary>
		/// モデルプロパティを設定する。
		/// 設定可能とするモデルプロパティキーは正規化プロパティクラスのキー名称を使用する。
		/// </summary>
		/// <param name="csPropertyInfo">プロパティ情報</param>
		/// <returns>プロパティ情報に従って初期化が実行できたかどうか</returns>
		public override bool SetProperty(McModelPropertyIF csPropertyInfo)
		{
			bool bResult = true;

			McModelPropertyInfo csProperty = (McModelPropertyInfo)csPropertyInfo;

			// 演算結果格納サイズ
			csProperty.GetInfo(MODEL_DBACCESS_OUT_STOREDATA_SIZE_KEY, ref m_lStoreDataMaxSize);
			// 格納データの再設定
			if (m_csStoreData != null)
			{
				m_csStoreData.SetMaxHoldDataNum(m_lStoreDataMaxSize);
			}

			// 演算間引きサイズ
			csProperty.GetInfo(MODEL_DBACCESS_OUT_THIN_OUT_SIZE_KEY, ref m_lThinOutDataSize);
			return bResult;
		}

		/// <summary>
		/// 計算用IO情報出力データをセットを生成する仮想関数
		/// </summary>
		/// <returns>計算結果表出力データ実体　実装クラス未出力等、処理に失敗した時はNULLを返す</returns>
		public override McCmnElementOutData CreateOutData()
		{
			return new McCalResultDBAOutData();
		}

		/// <summary>
		/// 計算用IO情報出力データを出力する仮想関数
		/// </summary>
		/// <param name="csData">出力用データ　中身は共通部所持、計算用IO情報、計算用モデル固有のスタックIO情報の３つ</param>
		/// <returns>処理結果　実装クラス独自情報未出力等、処理に失敗した時はFALSEを返す</returns>
		public override bool FileOUT(HySDataRoot csData)
		{
			McCalResultDBAOutData csFileData = (McCalResultDBAOutData)csData;

			// The buffer, sequence number, last time, type, dimensions and thin-out count are
			// handed over so that a restored run continues from the same point. The two sizes come
			// from the properties instead.
			csFileData.SetStoreData(m_csStoreData);
			csFileData.SetCalResultRegistNo(m_lCalResultRegistNo);
			csFileData.SetLastTime(m_csLastTime);
			csFileData.SetStoreDataType(m_csStoreDataType);
			csFileData.SetStoreDataDimentionList(m_csStoreDataDimentionList);
			csFileData.SetThinOutDataCount(m_lThinOutDataCount);

			return true;
		}

		/// <summary>
		/// 計算用IO情報入力データを入力する仮想関数
		/// </summary>
		/// <param name="csData">入力用データ　中身は共通部所持、計算用IO情報、計算用モデル固有のスタックIO情報の３つ</param>
		/// <returns>処理結果　実装クラス独自情報未入力等、処理に失敗した時はFALSEを返す</returns>
		public override bool FileIN(HySDataRoot csData)
		{
			McCalResultDBAOutData csFileData = (McCalResultDBAOutData)csData;

			// The objects from the file data replace the fields directly, including m_csLastTime.
			// Because the buffer is then non-null, Calculate keeps it and uses the restored type
			// and dimensions for the keys.
			m_csStoreData = csFileData.GetStoreData();
			m_lCalResultRegistNo = csFileData.GetCalResultRegistNo();
			m_csLastTime = csFileData.GetLastTime();
			m_csStoreDataType = csFileData.GetStoreDataType();
			m_csStoreDataDimentionList = csFileData.GetStoreDataDimentionList();
			m_lThinOutDataCount = csFileData.GetThinOutDataCount();

			return true;
		}

		/// <summary>
		/// データコンテナの登録
		/// </summary>
		/// <param name="csDataContainer">シミュレーションデータコンテナ</param>
		public override void SetSimDataContainer(HySSimulationDataContainer csDataContainer)
		{
			// The container supplies the project management and calculation lot data that
			// CreateBaseStockData reads.
			m_csDataContainer = csDataContainer;
		}

		/// <summary>
		/// オンライン動作時の設定情報の設定。
		/// 動的に呼ばれるため必要最小限の情報更新を行う事
		/// </summary>
		/// <param name="csPropertyInfo">オンライン動作時の設定情報</param>
		/// <returns>正常終了</returns>
		public override bool SetOnlineProperty(McPropertyInfoRoot csPropertyInfo)
		{
			// Online changes go through SetProperty, so the store and thin-out sizes can change
			// while a run is in progress.
			McModelPropertyIF csSettingProperty = csPropertyInfo as McModelPropertyIF;
			return SetProperty(csSettingProperty);
		}

		/// <summary>
		/// オンラインモードでの初期化。
		/// バッチモードでの初期化との違い：計算定期情報等かんりの関係で、計算時間を0クリアしない。
		/// </summary>
		/// <param name="csInitialData">初期化設定値</param>
		/// <param name="csInputDataList">モデルへの入力値リスト</param>
		/// <param name="csOutputDataList">モデルからの出力値リスト</param>
		/// <returns>処理結果</returns>
		public override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList)
		{
			// DBアクセスObjectはオンラインでも利用することになっているのでダミーの初期化動作
			return true;
		}
	}
}
