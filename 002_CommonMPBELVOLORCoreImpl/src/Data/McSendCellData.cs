using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// 送信データ：モデルが用意したセルを、設定時刻のレコードとして接続の伝送データへ書く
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
        /// <summary>用意した１次元セル</summary>
        protected HySCellData[] m_csCellD1;
        /// <summary>用意した２次元セル</summary>
        protected HySCellData[,] m_csCellD2;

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
            m_csTime = csTime.Clone();
        }
        /// <summary>
        /// 次元数を取得する（各次元のセル数、セル内の値の数は送信パターンの値の数）
        /// </summary>
        public long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3, ref long lDimInCell)
        {
            long lDimNum = ((McTranInfoIFCellType)m_csTranInfo).GetDimension(ref lDim1, ref lDim2, ref lDim3);
            lDimInCell = m_csPattern.GetCellDataCharacteristic().GetDataNumber();
            return lDimNum;
        }
        /// <summary>送信する１次元セルを用意する</summary>
        public HySCellData[] PrepareSendCellD1()
        {
            long lDim1 = 0, lDim2 = 0, lDim3 = 0, lDimInCell = 0;
            GetDimension(ref lDim1, ref lDim2, ref lDim3, ref lDimInCell);
            if (m_csCellD1 == null || m_csCellD1.Length != lDim1 || m_csCellD1[0].m_lDim != lDimInCell)
            {
                m_csCellD1 = new HySCellData[lDim1];
                for (long lIdx = 0; lIdx < lDim1; lIdx++)
                {
                    m_csCellD1[lIdx] = new HySCellData(lDimInCell);
                }
            }
            m_csCellD2 = null;
            return m_csCellD1;
        }
        /// <summary>送信する２次元セルを用意する</summary>
        public HySCellData[,] PrepareSendCellD2()
        {
            long lDim1 = 0, lDim2 = 0, lDim3 = 0, lDimInCell = 0;
            GetDimension(ref lDim1, ref lDim2, ref lDim3, ref lDimInCell);
            if (m_csCellD2 == null || m_csCellD2.GetLength(0) != lDim1 || m_csCellD2.GetLength(1) != lDim2 || m_csCellD2[0, 0].m_lDim != lDimInCell)
            {
                m_csCellD2 = new HySCellData[lDim1, lDim2];
                for (long lIdx1 = 0; lIdx1 < lDim1; lIdx1++)
                {
                    for (long lIdx2 = 0; lIdx2 < lDim2; lIdx2++)
                    {
                        m_csCellD2[lIdx1, lIdx2] = new HySCellData(lDimInCell);
                    }
                }
            }
            m_csCellD1 = null;
            return m_csCellD2;
        }
        /// <summary>
        /// 用意したセルを設定時刻のレコードとして伝送データへ書く（２次元は次元１の順に並べる）
        /// </summary>
        public void SendData()
        {
            HySTimeSeriesBase csSeries = m_csTranInfo as HySTimeSeriesBase;
            HySCellArray csRecord = csSeries == null ? (HySCellArray)m_csTranInfo : (HySCellArray)csSeries.CreateNewRecord();
            HySCellData[] csCells = m_csCellD1;
            if (m_csCellD2 != null)
            {
                csCells = new HySCellData[m_csCellD2.Length];
                long lIdx = 0;
                foreach (HySCellData csCell in m_csCellD2)
                {
                    csCells[lIdx++] = csCell;
                }
            }
            for (long lIdx = 0; lIdx < csCells.Length; lIdx++)
            {
                csCells[lIdx].m_dData.CopyTo(csRecord.GetCell(lIdx).m_dData, 0);
            }
            csRecord.SetLastTime(m_csTime);
            if (csSeries != null)
            {
                csSeries.AddData(csRecord);
            }
        }
    }
}
