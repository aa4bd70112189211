/*
 * Holds one time-stamped record of a one-dimensional cell array behind the transfer-info
 * interfaces, so a record can be compared, cloned, zeroed or overwritten by another of the same
 * class. CopyInfo is the single copy path: Clone and LastDataCopy both go through it, and it also
 * forwards to the common info when one is attached. The connection getters all read m_csCommonInfo
 * and yield null while it is null, as it is after the constructor shown here. Deserialization ends
 * in PostDeserialize through the runtime callback.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// 1次元セル配列の１レコードの伝送情報（時系列のレコードとしてデータプールに置かれる）
    /// </summary>
    [Serializable]
    public class McD1CellArrayTranInfo : HySD1CellArrayData, McTranInfo, McTranInfoIFCellType, McTimeRecordIF
    {
        /// <summary>共通情報（レコードでは null）</summary>
        protected McTranInfoCommon m_csCommonInfo;

        /// <summary>
        /// コンストラクタ（共通情報を持たないレコード）
        /// </summary>
        public McD1CellArrayTranInfo(long lDim1, long lDataDimInCell, bool bSW)
            : base(lDim1, lDataDimInCell)
        {
        }
        /// <summary>時刻が指定時刻より前か</summary>
        public bool Before(HySTime csTime)
        {
            // True when this record's last time is earlier than csTime; LastDataCopy uses this as
            // its freshness test against the source record.
            return GetLastTime().Before(csTime);
        }
        /// <summary>同じ種類か</summary>
        public virtual bool SameKind(McTranInfo csTranInfo)
        {
            // Any instance of McD1CellArrayTranInfo or a subclass of it counts as the same kind,
            // while a 2-D or 3-D record does not.
            return csTranInfo is McD1CellArrayTranInfo;
        }
        /// <summary>値を０にする</summary>
        public virtual void ResetData()
        {
            // Zeroes the values in every cell but leaves the record's time, cell data kind and
            // common info as they are.
            for (long lIdx = 0; lIdx < m_csCell.Length; lIdx++)
            {
                Array.Clear(m_csCell[lIdx].m_dData, 0, m_csCell[lIdx].m_dData.Length);
            }
        }
        /// <summary>複製を作る</summary>
        public virtual McTranInfo Clone()
        {
            // The new record has the same cell count and values per cell and no common info, so
            // CopyInfo below copies only the cell data and the cell data kind.
            McD1CellArrayTranInfo csRet = new McD1CellArrayTranInfo(GetDimension1(), GetDataDimentionInCell(), false);
            // The result of CopyInfo is not checked because this object is always an
            // McD1CellArrayTranInfo, so the cast inside it cannot fail.
            csRet.CopyInfo(this);
            return csRet;
        }
        /// <summary>値・時刻と共通情報を複写する</summary>
        public virtual bool CopyInfo(McTranInfo csOrgInfo)
        {
            McD1CellArrayTranInfo csOrg = csOrgInfo as McD1CellArrayTranInfo;
            // A source of another class leaves this record untouched and reports false.
            if (csOrg == null)
            {
                return false;
            }
            // CopyData is the base-class copy of the cell contents; the cell data kind is then
            // taken from the source as well.
            CopyData(csOrg);
            m_csCellDataKind = csOrg.m_csCellDataKind;
            // Common info is copied only when this object has its own; the source's common info is
            // passed even if it is null.
            if (m_csCommonInfo != null)
            {
                m_csCommonInfo.CopyInfo(csOrg.m_csCommonInfo);
            }
            return true;
        }
        /// <summary>新しい時刻のときだけ複写する</summary>
        public virtual bool LastDataCopy(McTranInfo csOrgInfo)
        {
            McD1CellArrayTranInfo csOrg = csOrgInfo as McD1CellArrayTranInfo;
            // Short-circuit order: type check, then time test, then copy. Example: this record at
            // 10:00 and a source at 10:05 copies and returns true; a source at 09:55 returns false
            // and nothing changes.
            return csOrg != null && Before(csOrg.GetLastTime()) && CopyInfo(csOrg);
        }
        /// <summary>中継ポートの接続情報を引き継ぐ（レコードは何もしない）</summary>
        public virtual void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran)
        {
        }
        /// <summary>送信パターンの値の特性とセルID管理データを設定する</summary>
        public virtual void SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
            // Only McCellArrayTranInfoPropertyInfo, including McGeoMeshTranInfoPropertyInfo,
            // carries the needed data; any other property object is ignored.
            McCellArrayTranInfoPropertyInfo csProperty = csPropertyInfo as McCellArrayTranInfoPropertyInfo;
            if (csProperty == null)
            {
                return;
            }
            // The value characteristic is taken only from a send pattern of class
            // McTranInfoPattern, while the cell ID data below is set either way.
            McTranInfoPattern csPattern = csProperty.GetSendTranInfoPattern() as McTranInfoPattern;
            if (csPattern != null)
            {
                SetCellDataCharacteristic(csPattern.GetCellDataCharacteristic());
            }
            SetCellIDMngData(csProperty.GetCellIDMngData());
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
            // This and the following getters share one rule: with no common info attached they
            // return null instead of throwing.
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetConnectionID();
        }
        /// <summary>接続名称を取得する</summary>
        public virtual HySString GetConnectionName()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetConnectionName();
        }
        /// <summary>上流要素のIDを取得する</summary>
        public virtual HySID GetUpperElementID()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetUpperElementID();
        }
        /// <summary>下流要素のIDを取得する</summary>
        public virtual HySID GetLowerElementID()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetLowerElementID();
        }
        /// <summary>上流要素を取得する</summary>
        public virtual McElement GetUpperElement()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetUpperElement();
        }
        /// <summary>下流要素を取得する</summary>
        public virtual McElement GetLowerElement()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetLowerElement();
        }
        /// <summary>受信データを取得する</summary>
        public virtual McReceiveCellDataIF GetReceiveCellData()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetReceiveCellData();
        }
        /// <summary>送信データを取得する</summary>
        public virtual McSendCellDataIF GetSendCellData()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetSendCellData();
        }
        /// <summary>次元数と各次元のセル数を取得する</summary>
        public virtual long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3)
        {
            // Returns the number of dimensions, 1, and zeroes the unused second and third counts.
            // Example: a record of 50 cells gives lDim1 = 50, lDim2 = 0, lDim3 = 0.
            lDim1 = GetDimension1();
            lDim2 = 0;
            lDim3 = 0;
            return 1;
        }
        /// <summary>セル配列を取得する（自身）</summary>
        public virtual HySCellArray GetLastCellArrayData()
        {
            // The record is its own cell array; callers receive this object itself, not a copy, so
            // writes through it change the record.
            return this;
        }
        /// <summary>逆シリアル化後の処理</summary>
        public virtual void PostDeserialize()
        {
        }
        /// <summary>逆シリアル化後の処理</summary>
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object csObj)
        {
            // Runs once the object graph has been deserialized; forwarding to the virtual
            // PostDeserialize lets subclasses rebuild state there.
            PostDeserialize();
        }
    }
}
