/*
 * Property settings for a cell-array connection. They hold the send and receive patterns, three
 * dimension sizes, the value count per cell, the getter for the value position to read, cell ID
 * data and the number of records to hold. Dimensions and the value count per cell default to 1,
 * and the record count to 16. The patterns, getter and dimensions are set by their setters, and
 * the getters return what is stored.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// セル配列型の接続の伝送プロパティ：送信・受信パターン、セル数、読み出す値の位置、保持レコード数
    /// </summary>
    [Serializable]
    public class McCellArrayTranInfoPropertyInfo : McPropertyInfo
    {
        /// <summary>送信パターン</summary>
        protected McTranInfoPatternPropertyIF m_csSendPattern;
        /// <summary>受信パターン</summary>
        protected McTranInfoPatternPropertyIF m_csReceivePattern;
        /// <summary>次元１のセル数</summary>
        protected long m_lDim1 = 1;
        /// <summary>次元２のセル数</summary>
        protected long m_lDim2 = 1;
        /// <summary>次元３のセル数</summary>
        protected long m_lDim3 = 1;
        /// <summary>セル内の値の数</summary>
        protected long m_lDimInCell = 1;
        /// <summary>読み出す値の位置</summary>
        protected McCellDataGetter m_csCellDataGetter;
        /// <summary>セルID管理データ</summary>
        protected HySCellIDManageData m_csCellIDMngData;
        /// <summary>保持レコード数</summary>
        protected long m_lMaxRecordDataNum = 16;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McCellArrayTranInfoPropertyInfo(HySID csLibraryID, HySObjectKind csTranInfoKind)
            : base(csLibraryID, csTranInfoKind)
        {
        }
        /// <summary>送信パターン（上流モデルの送信ポートの型）を設定する</summary>
        public void SetSendTranInfoPattern(McTranInfoPatternPropertyIF csPattern)
        {
            // Stored as given; no check is made against the upstream model here.
            m_csSendPattern = csPattern;
        }
        /// <summary>受信パターン（下流モデルの受信ポートの型）を設定する</summary>
        public void SetReceiveTranInfoPattern(McTranInfoPatternPropertyIF csPattern)
        {
            m_csReceivePattern = csPattern;
        }
        /// <summary>読み出す値の位置を設定する</summary>
        public void SetCellDataGetter(McCellDataGetter csGetter)
        {
            m_csCellDataGetter = csGetter;
        }
        /// <summary>各次元のセル数を設定する</summary>
        public void SetDimension(long lDim1, long lDim2, long lDim3)
        {
            // Values are stored unchecked, so zero or negative sizes pass through to whoever reads
            // them.
            m_lDim1 = lDim1;
            m_lDim2 = lDim2;
            m_lDim3 = lDim3;
        }
        /// <summary>送信パターンを取得する</summary>
        public McTranInfoPatternPropertyIF GetSendTranInfoPattern()
        {
            return m_csSendPattern;
        }
        /// <summary>受信パターンを取得する</summary>
        public McTranInfoPatternPropertyIF GetReceiveTranInfoPattern()
        {
            return m_csReceivePattern;
        }
        /// <summary>次元１のセル数を取得する</summary>
        public long GetDim1()
        {
            return m_lDim1;
        }
        /// <summary>次元２のセル数を取得する</summary>
        public long GetDim2()
        {
            return m_lDim2;
        }
        /// <summary>次元３のセル数を取得する</summary>
        public long GetDim3()
        {
            return m_lDim3;
        }
        /// <summary>セル内の値の数を取得する</summary>
        public long GetDimInCell()
        {
            // No setter is shown in this class, so the value keeps its default of 1.
            return m_lDimInCell;
        }
        /// <summary>読み出す値の位置を取得する</summary>
        public McCellDataGetter GetCellDataGetter()
        {
            return m_csCellDataGetter;
        }
        /// <summary>セルID管理データを取得する</summary>
        public HySCellIDManageData GetCellIDMngData()
        {
            return m_csCellIDMngData;
        }
        /// <summary>保持レコード数を取得する</summary>
        public long GetMaxRecordDataNum()
        {
            // Keeps the default of 16 unless a subclass changes the field.
            return m_lMaxRecordDataNum;
        }
    }
}
