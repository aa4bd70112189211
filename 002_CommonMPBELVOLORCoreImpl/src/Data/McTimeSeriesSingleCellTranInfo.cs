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
    /// 単一セル時系列の伝送情報：１セルのレコードを時刻順に保持する
    /// </summary>
    [Serializable]
    public class McTimeSeriesSingleCellTranInfo : HySTimeSeriesD1CellArrayData, McTranInfo, McTranInfoIFCellType, McTranInfoIFTimeSeriesType
    {
        /// <summary>共通情報</summary>
        protected McTranInfoCommon m_csCommonInfo = new McTranInfoCommon();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="csPropertyInfo">伝送プロパティ</param>
        public McTimeSeriesSingleCellTranInfo(McPropertyInfoRoot csPropertyInfo)
            : base(1, ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell())
        {
            McCellArrayTranInfoPropertyInfo csProperty = (McCellArrayTranInfoPropertyInfo)csPropertyInfo;
            m_lMaxDataNum = csProperty.GetMaxRecordDataNum();
            m_csCommonInfo.CreateMcReceiveCellData(csProperty);
            m_csCommonInfo.GetReceiveCellData().SetTranInfo(this);
        }
        /// <summary>
        /// コンストラクタ（セル内の値の数と保持レコード数）
        /// </summary>
        protected McTimeSeriesSingleCellTranInfo(long lDataDimInCell, long lMaxDataNum)
            : base(1, lDataDimInCell)
        {
            m_lMaxDataNum = lMaxDataNum;
        }

        /// <summary>カーソル位置のセルを取得する</summary>
        public new HySCellData GetCursorData()
        {
            return ((HySCellArray)base.GetCursorData()).GetCell(0);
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
            return csTranInfo is McTimeSeriesSingleCellTranInfo;
        }
        /// <summary>保持レコードを消す</summary>
        public virtual void ResetData()
        {
            Clear();
        }
        /// <summary>複製を作る</summary>
        public virtual McTranInfo Clone()
        {
            McTimeSeriesSingleCellTranInfo csRet = new McTimeSeriesSingleCellTranInfo(m_lDataDimInCell, m_lMaxDataNum);
            csRet.CopyInfo(this);
            return csRet;
        }
        /// <summary>保持レコードと共通情報を複写する（保持レコードは置き換える）</summary>
        public virtual bool CopyInfo(McTranInfo csOrgInfo)
        {
            McTimeSeriesSingleCellTranInfo csOrg = csOrgInfo as McTimeSeriesSingleCellTranInfo;
            if (csOrg == null)
            {
                return false;
            }
            m_lDataDimInCell = csOrg.m_lDataDimInCell;
            m_lMaxDataNum = csOrg.m_lMaxDataNum;
            m_csCellDataKind = csOrg.m_csCellDataKind;
            Clear();
            LastDataCopy(csOrg);
            m_csCommonInfo.CopyInfo(csOrg.m_csCommonInfo);
            return true;
        }
        /// <summary>自分の最新時刻より後のレコードを複写する</summary>
        public virtual bool LastDataCopy(McTranInfo csOrgInfo)
        {
            McTimeSeriesSingleCellTranInfo csOrg = csOrgInfo as McTimeSeriesSingleCellTranInfo;
            if (csOrg == null)
            {
                return false;
            }
            long lCount = GetCount() == 0 ? csOrg.GetCount() : csOrg.SetCursorPlus(GetLastTime());
            for (long lIdx = csOrg.GetCount() - lCount; lIdx < csOrg.GetCount(); lIdx++)
            {
                HySCellArray csRecord = (HySCellArray)CreateNewRecord();
                csRecord.CopyData((HySCellArray)csOrg.GetData(lIdx));
                AddData(csRecord);
            }
            return true;
        }
        /// <summary>中継ポートの接続情報を引き継ぐ</summary>
        public virtual void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran)
        {
            McTimeSeriesSingleCellTranInfo csTranInfo = csOrgTran as McTimeSeriesSingleCellTranInfo;
            if (csTranInfo != null)
            {
                m_csCommonInfo = csTranInfo.GetCommonInf().Clone() as McTranInfoCommon;
            }
        }
        /// <summary>
        /// プロパティを設定する：受信パターンで受信データを作り直し、送信パターンで送信データと値の数を決める
        /// </summary>
        public virtual void SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
            McCellArrayTranInfoPropertyInfo csProperty = csPropertyInfo as McCellArrayTranInfoPropertyInfo;
            if (csProperty == null)
            {
                return;
            }
            McTranInfoPattern csReceivePattern = csProperty.GetReceiveTranInfoPattern() as McTranInfoPattern;
            if (csReceivePattern != null)
            {
                m_csCommonInfo.CreateMcReceiveCellData(csProperty);
                m_csCommonInfo.SetInterpolateType(csReceivePattern.GetInterpolateType());
            }
            McReceiveCellData csRD = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
            csRD.SetCellDataGetter(csProperty.GetCellDataGetter());
            csRD.SetTranInfo(this);
            McTranInfoPattern csSendPattern = csProperty.GetSendTranInfoPattern() as McTranInfoPattern;
            if (csSendPattern != null)
            {
                SetCellDataCharacteristic(csSendPattern.GetCellDataCharacteristic());
                m_lDataDimInCell = csSendPattern.GetCellDataCharacteristic().GetDataNumber();
                m_csCommonInfo.CreateSendCellData(csProperty);
                McSendCellData csSD = m_csCommonInfo.GetSendCellData() as McSendCellData;
                csSD.SetTranInfoPattern(csSendPattern);
                csSD.SetID(csSendPattern.GetPatternID());
                csSD.SetTranInfo(this);
            }
            SetCellIDMngData(csProperty.GetCellIDMngData());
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
        /// <summary>次元数と各次元のセル数を取得する（１次元、１セル）</summary>
        public virtual long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3)
        {
            lDim1 = 1;
            lDim2 = 0;
            lDim3 = 0;
            return 1;
        }
        /// <summary>伝送データ種別を取得する</summary>
        public virtual HySObjectKind GetTranInfoKind()
        {
            return McTranInfoDefine.SINGLE_CELL_SERIAL;
        }

        #endregion
    }
}
