/*
 * Reads one connection's transfer data on the receiving side. The owner supplies common info,
 * receive pattern, interpolation type, value index map and the data itself through the setters,
 * then sets the current time. GetInterpolatedCell finds the records of a time series around that
 * time and blends them. Data that is not a time series is read directly. Data maps a value number
 * to a position inside a cell through the McCellDataGetter, which is built on first use as an
 * identity map if none was set.
 */
using System;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data.TranInfo
{
    /// <summary>
    /// 受信データ：接続の伝送データを、設定時刻に補間したセルとして読み出す
    /// （EXTENSION は前後２レコードから線形に、範囲外は端の２レコードの延長で、LAST は時刻以前の最新レコード）
    /// </summary>
    [Serializable]
    public class McReceiveCellData : McReceiveCellDataIF
    {
        /// <summary>読み出す伝送データ</summary>
        protected McTranInfo m_csTranInfo;
        /// <summary>接続の共通情報</summary>
        protected McTranInfoCommon m_csCommonInfo;
        /// <summary>受信パターン</summary>
        protected McTranInfoPattern m_csPattern;
        /// <summary>補間方法</summary>
        protected HySDefine.InterpolateType m_eInterpolateType = HySDefine.InterpolateType.EXTENSION;
        /// <summary>読み出す値の位置</summary>
        protected McCellDataGetter m_csCellDataGetter;
        /// <summary>補間する時刻</summary>
        protected HySTime m_csCurrentTime = new HySTime(0);

        /// <summary>接続の共通情報を設定する</summary>
        public void SetCommonInf(McTranInfoCommon csCommonInfo)
        {
            m_csCommonInfo = csCommonInfo;
        }
        /// <summary>受信パターンを設定する</summary>
        public void SetTranInfoPattern(McTranInfoPattern csPattern)
        {
            m_csPattern = csPattern;
        }
        /// <summary>補間方法を設定する</summary>
        public void SetInterpolateType(HySDefine.InterpolateType eType)
        {
            m_eInterpolateType = eType;
        }
        /// <summary>読み出す値の位置を設定する</summary>
        public void SetCellDataGetter(McCellDataGetter csGetter)
        {
            m_csCellDataGetter = csGetter;
        }
        /// <summary>読み出す伝送データを設定する</summary>
        public void SetTranInfo(McTranInfo csTranInfo)
        {
            m_csTranInfo = csTranInfo;
        }
        /// <summary>受信パターンIDを取得する</summary>
        public HySID GetReceivePatternID()
        {
            return m_csPattern == null ? null : m_csPattern.GetPatternID();
        }
        /// <summary>上流要素のIDを取得する</summary>
        public HySID GetUpperElementID()
        {
            return m_csCommonInfo == null ? null : m_csCommonInfo.GetUpperElementID();
        }
        /// <summary>補間する時刻を設定する</summary>
        public void SetCurrentTime(HySTime csTime)
        {
            m_csCurrentTime = csTime.Clone();
        }
        /// <summary>補間する時刻を取得する</summary>
        public HySTime GetCurrentTime()
        {
            return m_csCurrentTime;
        }
        /// <summary>
        /// レコードまたは伝送データのセル配列を取得する
        /// </summary>
        public static HySCellArray CellArrayOf(object csData)
        {
            HySCellArray csCells = csData as HySCellArray;
            HySGeoMesh csMesh = csData as HySGeoMesh;
            // A cell array is used as is; a mesh or any other object gives its last cell array,
            // and an object of another type makes the cast throw InvalidCastException.
            return csCells ?? (csMesh != null ? csMesh.GetLastCellArrayData() : ((McTranInfoIFGeoType)csData).GetLastCellArrayData());
        }
        /// <summary>
        /// 設定時刻に補間したセルを取得する（レコードが無ければ値０のセル）
        /// </summary>
        public HySCellData GetInterpolatedCell(long lCellIdx)
        {
            HySTimeSeriesBase csSeries = m_csTranInfo as HySTimeSeriesBase;
            if (csSeries == null)
            {
                // Non-series data has no time axis, so the cell is returned without interpolation.
                return CellArrayOf(m_csTranInfo).GetCell(lCellIdx).Clone();
            }
            long lNum = csSeries.GetCount();
            if (lNum == 0)
            {
                // An empty series gives a new cell whose dimension comes from a freshly created
                // record.
                return new HySCellData(CellArrayOf(csSeries.CreateNewRecord()).GetDataDimentionInCell());
            }
            // 時刻以前の最新レコード
            long lLast = -1;
            // Finds the last record whose time is not after the current time, and leaves lLast at
            // -1 if every record is later. Example: records at 0, 60 and 120 with current time 90
            // give lLast = 1.
            while (lLast + 1 < lNum && !csSeries.GetData(lLast + 1).GetLastTime().After(m_csCurrentTime))
            {
                lLast++;
            }
            // LAST mode, or a single record, takes that record, and falls back to record 0 when
            // every record is later.
            if (m_eInterpolateType == HySDefine.InterpolateType.LAST || lNum == 1)
            {
                return CellArrayOf(csSeries.GetData(Math.Max(lLast, 0))).GetCell(lCellIdx).Clone();
            }
            // Clamping to 0..lNum-2 makes times before the first record extrapolate from records 0
            // and 1, and times after the last from the final two.
            long lIdx0 = Math.Min(Math.Max(lLast, 0), lNum - 2);
            double dT0 = csSeries.GetData(lIdx0).GetLastTime().TotalSec();
            double dT1 = csSeries.GetData(lIdx0 + 1).GetLastTime().TotalSec();
            // The rate is 0 at the first record's time and 1 at the second's, and outside that
            // span it falls below 0 or rises above 1. Example: times 60 and 120 with current time
            // 90 give 0.5. Equal times give 1, which means the second record's values.
            double dRate = dT1 == dT0 ? 1.0 : (m_csCurrentTime.TotalSec() - dT0) / (dT1 - dT0);
            HySCellData csCell = CellArrayOf(csSeries.GetData(lIdx0)).GetCell(lCellIdx).Clone();
            double[] dData1 = CellArrayOf(csSeries.GetData(lIdx0 + 1)).GetCell(lCellIdx).m_dData;
            for (long lVal = 0; lVal < csCell.m_lDim; lVal++)
            {
                // Each value becomes v0 + (v1 − v0) × rate; for example, 10 and 20 at rate 0.5
                // give 15.
                csCell.m_dData[lVal] += (dData1[lVal] - csCell.m_dData[lVal]) * dRate;
            }
            return csCell;
        }
        /// <summary>セルから値番号の値を取得する</summary>
        public double Data(HySCellData csCell, long lValIdx)
        {
            // The getter's index array turns value number lValIdx into a position inside m_dData.
            return csCell.m_dData[GetCellDataGetter().GetIdx()[lValIdx]];
        }
        /// <summary>セルから最初の値を取得する</summary>
        public double Data(HySCellData csCell)
        {
            return Data(csCell, 0);
        }
        /// <summary>
        /// 値の位置を取得する（設定が無ければ、値番号とセル内の位置が同じ）
        /// </summary>
        public McCellDataGetter GetCellDataGetter()
        {
            // The map is built once and cached, so its size is fixed by the cell dimension at the
            // first call.
            if (m_csCellDataGetter == null)
            {
                HySTimeSeriesBase csSeries = m_csTranInfo as HySTimeSeriesBase;
                // For a series the dimension comes from a new record, because the series may still
                // be empty.
                long lNum = CellArrayOf(csSeries == null ? m_csTranInfo : csSeries.CreateNewRecord()).GetDataDimentionInCell();
                long[] lIdx = new long[lNum];
                for (long lVal = 0; lVal < lNum; lVal++)
                {
                    lIdx[lVal] = lVal;
                }
                m_csCellDataGetter = new McCellDataGetter(lIdx);
            }
            return m_csCellDataGetter;
        }
    }
}
