/*
 * Holds a time-ordered series of one-dimensional cell-array records that carry data over a
 * connection between model elements. Records come from a shared data pool and go back to it. The
 * pool is keyed by a kind string built from the cell count and the number of values per cell, so
 * Init must run before any record is created. AddData returns to the pool whichever record drops
 * out once the base series is full. CopyInfo and LastDataCopy copy records from another series
 * into fresh pooled records. Connection, receive and send data sit in a common-info object that
 * the getters forward to, and SetProperty rebuilds them from property info.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// １次元セル配列時系列の伝送情報：レコードをデータプールから取り、時刻順に保持する
    /// </summary>
    [Serializable]
    public class McTimeSeriesD1CellArrayTranInfo : HySTimeSeriesD1CellArrayData, McTranInfo, McTranInfoIFCellType, McTranInfoIFTimeSeriesType
    {
        /// <summary>共通情報</summary>
        protected McTranInfoCommon m_csCommonInfo = new McTranInfoCommon();
        /// <summary>レコード種別（データプールのキー）</summary>
        protected HySObjectKind m_csRecordKind;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="csPropertyInfo">伝送プロパティ</param>
        public McTimeSeriesD1CellArrayTranInfo(McPropertyInfoRoot csPropertyInfo)
            : base(((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim1(), ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell())
        {
            // The base call has already made the same cast, so a property object of another type
            // throws InvalidCastException before this body runs.
            McCellArrayTranInfoPropertyInfo csProperty = (McCellArrayTranInfoPropertyInfo)csPropertyInfo;
            m_lMaxDataNum = csProperty.GetMaxRecordDataNum();
            // Init registers the pool kind for these sizes; CreateNewRecord depends on the
            // m_csRecordKind it sets.
            Init(m_lDim1, m_lDataDimInCell);
            // The receive data is built from the property and then linked back to this series, so
            // it can read the records held here.
            m_csCommonInfo.CreateMcReceiveCellData(csProperty);
            m_csCommonInfo.GetReceiveCellData().SetTranInfo(this);
        }
        /// <summary>
        /// コンストラクタ（セル数、セル内の値の数と保持レコード数）
        /// </summary>
        protected McTimeSeriesD1CellArrayTranInfo(long lDim1, long lDataDimInCell, long lMaxDataNum)
            : base(lDim1, lDataDimInCell)
        {
            m_lMaxDataNum = lMaxDataNum;
            Init(lDim1, lDataDimInCell);
        }
        /// <summary>レコードの大きさを決め、その種別をデータプールに登録する</summary>
        protected void Init(long lDim1, long lDataDimInCell)
        {
            m_lDim1 = lDim1;
            m_lDataDimInCell = lDataDimInCell;
            // Both sizes are part of the key, for example a suffix of "[10,3]" for 10 cells with 3
            // values each, so series of different sizes use separate pool entries.
            m_csRecordKind = new HySObjectKind(typeof(McD1CellArrayTranInfo).FullName + "[" + lDim1 + "," + lDataDimInCell + "]");
            McTranInfoDataPool.RegisterDataType(m_csRecordKind, new McD1CellArrayTranInfo(lDim1, lDataDimInCell, false));
        }
        /// <summary>データプールから新しいレコードを取る</summary>
        public override HySTimeRecordIF CreateNewRecord()
        {
            // The cast throws if the pool hands back a record of another type for this kind.
            return (McD1CellArrayTranInfo)McTranInfoDataPool.GetNewData(m_csRecordKind);
        }
        /// <summary>受信側が次のレコードの時刻まで読み進めていれば、最も古いレコードを外してよい</summary>
        protected override bool IsOldestRemovable()
        {
            // Index 1 is the second-oldest record: the oldest may go once the receiver has read
            // past the last time of the record that follows it. This needs at least two held
            // records.
            return m_csCommonInfo.IsReadPast(GetData(1).GetLastTime());
        }
        /// <summary>
        /// レコードを時刻順に加え、保持数を超えて外れた古いレコード（加えたものより新しければ加えたもの）をデータプールへ戻す
        /// </summary>
        public override void AddData(HySTimeRecordIF csRecord)
        {
            // The oldest record and the count are captured before the base add, so the code can
            // tell afterwards which record, if any, was dropped.
            HySTimeRecordIF csOldest = GetCount() == 0 ? null : GetData(0);
            long lCount = GetCount();
            base.AddData(csRecord);
            // An unchanged count after adding to a non-empty series means the base series dropped
            // one record to stay within its maximum.
            if (csOldest != null && GetCount() == lCount)
            {
                // With 5 of 5 held: if index 0 is now a different record, the old oldest was
                // dropped and is trashed. If the old oldest is still at index 0, the new record
                // was the one not kept, so it goes back to the pool instead.
                McTranInfoDataPool.TrashData(m_csRecordKind, (McTranInfo)(GetData(0) == csOldest ? csRecord : csOldest));
            }
        }
        /// <summary>セル内の値の特性を設定する</summary>
        public override void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
        {
            base.SetCellDataCharacteristic(csCellChara);
            m_csCommonInfo.SetCellDataCharacteristic(csCellChara);
        }

        #region McTranInfo メンバ

        /// <summary>同じ種類か</summary>
        public virtual bool SameKind(McTranInfo csTranInfo)
        {
            // Subclass instances such as the single-cell series also count as the same kind here.
            return csTranInfo is McTimeSeriesD1CellArrayTranInfo;
        }
        /// <summary>保持レコードを消す</summary>
        public virtual void ResetData()
        {
            Clear();
        }
        /// <summary>複製を作る</summary>
        public virtual McTranInfo Clone()
        {
            // The protected constructor registers the pool kind before CopyInfo fills in the
            // records.
            McTimeSeriesD1CellArrayTranInfo csRet = new McTimeSeriesD1CellArrayTranInfo(m_lDim1, m_lDataDimInCell, m_lMaxDataNum);
            csRet.CopyInfo(this);
            return csRet;
        }
        /// <summary>保持レコードと共通情報を複写する（保持レコードは置き換える）</summary>
        public virtual bool CopyInfo(McTranInfo csOrgInfo)
        {
            McTimeSeriesD1CellArrayTranInfo csOrg = csOrgInfo as McTimeSeriesD1CellArrayTranInfo;
            // A null argument or an object of another type makes the as-cast give null, and null
            // fails the is-test in SameKind, so nothing is changed.
            if (!SameKind(csOrg))
            {
                return false;
            }
            // Init runs first so that the pool kind matches the source's sizes before any record
            // is created.
            Init(csOrg.m_lDim1, csOrg.m_lDataDimInCell);
            m_lMaxDataNum = csOrg.m_lMaxDataNum;
            m_csCellDataKind = csOrg.m_csCellDataKind;
            // Clear leaves the count at zero, so LastDataCopy below copies every source record
            // rather than only the newer ones.
            Clear();
            LastDataCopy(csOrg);
            m_csCommonInfo.CopyInfo(csOrg.m_csCommonInfo);
            return true;
        }
        /// <summary>自分の最新時刻より後のレコードを複写する</summary>
        public virtual bool LastDataCopy(McTranInfo csOrgInfo)
        {
            McTimeSeriesD1CellArrayTranInfo csOrg = csOrgInfo as McTimeSeriesD1CellArrayTranInfo;
            if (csOrg == null)
            {
                return false;
            }
            // With no held records every source record is taken. Otherwise SetCursorPlus returns
            // how many source records lie after this series' last time; those are the tail of the
            // source. For example, 6 source records with 2 newer gives indexes 4 and 5.
            long lCount = GetCount() == 0 ? csOrg.GetCount() : csOrg.SetCursorPlus(GetLastTime());
            for (long lIdx = csOrg.GetCount() - lCount; lIdx < csOrg.GetCount(); lIdx++)
            {
                // Each copy is a fresh pooled record, so the two series never hold the same record
                // object.
                HySCellArray csRecord = (HySCellArray)CreateNewRecord();
                csRecord.CopyData((HySCellArray)csOrg.GetData(lIdx));
                // AddData may return the oldest record to the pool if this series is already full.
                AddData(csRecord);
            }
            return true;
        }
        /// <summary>中継ポートの接続情報を引き継ぐ</summary>
        public virtual void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran)
        {
            McTimeSeriesD1CellArrayTranInfo csTranInfo = csOrgTran as McTimeSeriesD1CellArrayTranInfo;
            if (csTranInfo != null)
            {
                // The common info is replaced by a clone of the source's, not merged; receive and
                // send data are then taken from that clone.
                m_csCommonInfo = csTranInfo.GetCommonInf().Clone() as McTranInfoCommon;
            }
        }
        /// <summary>
        /// プロパティを設定する：受信パターンで受信データを作り直し、送信パターンで送信データと値の数を決める
        /// </summary>
        public virtual void SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
            // Property objects of any other type are ignored without an error.
            McCellArrayTranInfoPropertyInfo csProperty = csPropertyInfo as McCellArrayTranInfoPropertyInfo;
            if (csProperty == null)
            {
                return;
            }
            McTranInfoPattern csReceivePattern = csProperty.GetReceiveTranInfoPattern() as McTranInfoPattern;
            if (csReceivePattern != null)
            {
                // The receive data is rebuilt only when a receive pattern exists; otherwise the
                // existing receive data is reconfigured below.
                m_csCommonInfo.CreateMcReceiveCellData(csProperty);
                m_csCommonInfo.SetInterpolateType(csReceivePattern.GetInterpolateType());
            }
            McReceiveCellData csRD = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
            csRD.SetCellDataGetter(csProperty.GetCellDataGetter());
            csRD.SetTranInfo(this);
            McTranInfoPattern csSendPattern = csProperty.GetSendTranInfoPattern() as McTranInfoPattern;
            if (csSendPattern != null)
            {
                // The send pattern's value count re-registers the pool kind through Init, so
                // records created afterwards have the new number of values per cell.
                SetCellDataCharacteristic(csSendPattern.GetCellDataCharacteristic());
                Init(csProperty.GetDim1(), csSendPattern.GetCellDataCharacteristic().GetDataNumber());
                m_csCommonInfo.CreateSendCellData(csProperty);
                McSendCellData csSD = m_csCommonInfo.GetSendCellData() as McSendCellData;
                csSD.SetTranInfoPattern(csSendPattern);
                csSD.SetID(csSendPattern.GetPatternID());
                csSD.SetTranInfo(this);
            }
            SetCellIDMngData(csProperty.GetCellIDMngData());
            // Sets how many records the series may hold from now on.
            SetMaxHoldDataNum(csProperty.GetMaxRecordDataNum());
        }
        /// <summary>計算途中のプロパティを設定する（何もしない）</summary>
        public virtual void SetOnlineProperty(McPropertyInfoRoot csPropertyInfo)
        {
        }
        /// <summary>共通情報を取得する</summary>
        public virtual McTranCommonCellDataIF GetCommonInf()
        {
            return m_csCommonInfo;
        }
        /// <summary>接続IDを取得する</summary>
        public virtual HySID GetConnectionID()
        {
            return m_csCommonInfo.GetConnectionID();
        }
        /// <summary>接続名称を取得する</summary>
        public virtual HySString GetConnectionName()
        {
            return m_csCommonInfo.GetConnectionName();
        }
        /// <summary>上流要素のIDを取得する</summary>
        public virtual HySID GetUpperElementID()
        {
            return m_csCommonInfo.GetUpperElementID();
        }
        /// <summary>下流要素のIDを取得する</summary>
        public virtual HySID GetLowerElementID()
        {
            return m_csCommonInfo.GetLowerElementID();
        }
        /// <summary>上流要素を取得する</summary>
        public virtual McElement GetUpperElement()
        {
            return m_csCommonInfo.GetUpperElement();
        }
        /// <summary>下流要素を取得する</summary>
        public virtual McElement GetLowerElement()
        {
            return m_csCommonInfo.GetLowerElement();
        }
        /// <summary>受信データを取得する</summary>
        public virtual McReceiveCellDataIF GetReceiveCellData()
        {
            return m_csCommonInfo.GetReceiveCellData();
        }
        /// <summary>送信データを取得する</summary>
        public virtual McSendCellDataIF GetSendCellData()
        {
            return m_csCommonInfo.GetSendCellData();
        }
        /// <summary>次元数と各次元のセル数を取得する</summary>
        public virtual long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3)
        {
            // The series is always one-dimensional: only the first size is filled, the others are
            // 0, and the return value is the dimension count 1.
            lDim1 = m_lDim1;
            lDim2 = 0;
            lDim3 = 0;
            return 1;
        }
        /// <summary>伝送データ種別を取得する</summary>
        public virtual HySObjectKind GetTranInfoKind()
        {
            return McTranInfoDefine.D1_CELL_SERIAL;
        }

        #endregion

        /// <summary>逆シリアル化後の処理</summary>
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object csObj)
        {
            // Deserialization hands off to PostDeserialize so the base class can restore its
            // state.
            PostDeserialize();
        }
    }
}
