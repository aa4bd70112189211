/*
 * Lets a model fill one record and publish it to its connection's transfer data. SetTranInfo and
 * SetTranInfoPattern must be called before use, and SetCurrentTime picks the time stamp.
 * PrepareSendCellD1 or PrepareSendCellD2 creates the pending record on the first call and reuses
 * it until SendData stamps it with the set time, appends it when the transfer data is a time
 * series, and clears it so the next prepare starts a new record.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// 送信データ：モデルが値を書いたレコードを、設定時刻のレコードとして接続の伝送データへ書く
    /// </summary>
    [Serializable]
    public class McSendCellData : McSendCellDataIF
    {
        /// <summary>ID</summary>
        protected HySID m_csID;
        /// <summary>送信パターン</summary>
        protected McTranInfoPattern m_csPattern;
        /// <summary>書き込む伝送データ</summary>
        protected McTranInfo m_csTranInfo;
        /// <summary>接続の共通情報</summary>
        protected McTranInfoCommon m_csCommonInfo;
        /// <summary>送信データの時刻</summary>
        protected HySTime m_csTime = new HySTime(0);
        /// <summary>用意した送信レコード</summary>
        protected HySTimeRecordIF m_csRecord;

        /// <summary>接続の共通情報を設定する</summary>
        public void SetCommonInf(McTranInfoCommon csCommonInfo)
        {
            m_csCommonInfo = csCommonInfo;
        }
        /// <summary>書き込む伝送データを設定する</summary>
        public void SetTranInfo(McTranInfo csTranInfo)
        {
            m_csTranInfo = csTranInfo;
        }
        /// <summary>送信パターンを設定する</summary>
        public void SetTranInfoPattern(McTranInfoPatternPropertyIF csPattern)
        {
            m_csPattern = csPattern as McTranInfoPattern;
        }
        /// <summary>送信パターンを取得する</summary>
        public McTranInfoPattern GetTranInfoPattern()
        {
            return m_csPattern;
        }
        /// <summary>IDを設定する</summary>
        public void SetID(HySID csID)
        {
            m_csID = csID;
        }
        /// <summary>送信パターンIDを取得する</summary>
        public HySID GetSendPatternID()
        {
            return m_csPattern == null ? null : m_csPattern.GetPatternID();
        }
        /// <summary>下流要素のIDを取得する</summary>
        public HySID GetLowerElementID()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetLowerElementID();
        }
        /// <summary>送信データの時刻を設定する</summary>
        public void SetCurrentTime(HySTime csTime)
        {
            // Cloned so that later changes to the caller's time object do not move the stamp;
            // until this is called the stamp is HySTime(0).
            m_csTime = csTime.Clone();
        }
        /// <summary>
        /// 次元数を取得する（各次元のセル数は伝送データ、セル内の値の数は送信パターンの値の数）
        /// </summary>
        public long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3, ref long lDimInCell)
        {
            McTranInfoIFCellType csCellType = m_csTranInfo as McTranInfoIFCellType;
            // Cell-type transfer data is asked directly; anything else is cast to the geo
            // interface, which throws if it implements neither.
            long lDimNum = csCellType != null ? csCellType.GetDimension(ref lDim1, ref lDim2, ref lDim3)
                                              : ((McTranInfoIFGeoType)m_csTranInfo).GetDimension(ref lDim1, ref lDim2, ref lDim3);
            // The value count per cell comes from the send pattern, not from the transfer data, so
            // the pattern must be set first.
            lDimInCell = m_csPattern.GetCellDataCharacteristic().GetDataNumber();
            return lDimNum;
        }
        /// <summary>
        /// 送信するレコードのセル配列（時系列なら新しいレコード、他は伝送データ自身）を用意する
        /// </summary>
        protected HySCellArray PrepareRecord()
        {
            // The pending record survives repeated prepare calls until SendData, so D1 and D2
            // calls in between refer to the same record.
            if (m_csRecord == null)
            {
                HySTimeSeriesBase csSeries = m_csTranInfo as HySTimeSeriesBase;
                // When the transfer data is not a time series, the transfer data itself serves as
                // the record and is written in place.
                m_csRecord = csSeries == null ? (HySTimeRecordIF)m_csTranInfo : csSeries.CreateNewRecord();
            }
            return McReceiveCellData.CellArrayOf(m_csRecord);
        }
        /// <summary>送信する１次元セル（レコードのセル）を用意する</summary>
        public HySCellData[] PrepareSendCellD1()
        {
            HySCellArray csCells = PrepareRecord();
            // The flat length is the product of the three dimension counts.
            HySCellData[] csCellD1 = new HySCellData[csCells.GetDimension1() * csCells.GetDimension2() * csCells.GetDimension3()];
            for (long lIdx = 0; lIdx < csCellD1.Length; lIdx++)
            {
                csCellD1[lIdx] = csCells.GetCell(lIdx);
            }
            return csCellD1;
        }
        /// <summary>送信する２次元セル（レコードのセル、[次元１,次元２]）を用意する</summary>
        public HySCellData[,] PrepareSendCellD2()
        {
            HySCellArray csCells = PrepareRecord();
            long lDim2 = csCells.GetDimension2();
            HySCellData[,] csCellD2 = new HySCellData[csCells.GetDimension1(), lDim2];
            for (long lIdx1 = 0; lIdx1 < csCells.GetDimension1(); lIdx1++)
            {
                for (long lIdx2 = 0; lIdx2 < lDim2; lIdx2++)
                {
                    // Row-major mapping: with a second dimension of size 4, cell [1, 2] is flat
                    // index 1 * 4 + 2 = 6.
                    csCellD2[lIdx1, lIdx2] = csCells.GetCell(lIdx1 * lDim2 + lIdx2);
                }
            }
            return csCellD2;
        }
        /// <summary>
        /// 用意したレコードを設定時刻で伝送データへ書く（用意していなければ何もしない）
        /// </summary>
        public void SendData()
        {
            if (m_csRecord == null)
            {
                return;
            }
            // The stamp is applied only at send time, so SetCurrentTime may be called at any point
            // before SendData.
            m_csRecord.SetLastTime(m_csTime);
            HySTimeSeriesBase csSeries = m_csTranInfo as HySTimeSeriesBase;
            if (csSeries != null)
            {
                csSeries.AddData(m_csRecord);
            }
            // Clearing the pending record makes the next prepare create a fresh one instead of
            // rewriting the record just added.
            m_csRecord = null;
        }
    }
}
