using System;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data.FileIO
{
    /// <summary>
    /// 計算結果データベース出力の保存データ：溜めているデータ、登録番号、最終時刻、データ型と次元、間引き数
    /// </summary>
    [Serializable]
    public class McCalResultDBAOutData : McCmnElementOutData
    {
        /// <summary>溜めているデータ</summary>
        protected HySTimeSeriesBase m_csStoreData;
        /// <summary>登録番号</summary>
        protected long m_lCalResultRegistNo;
        /// <summary>最終時刻</summary>
        protected HySTime m_csLastTime;
        /// <summary>データ型</summary>
        protected HySObjectKind m_csStoreDataType;
        /// <summary>次元毎のセル数</summary>
        protected HySLong[] m_csStoreDataDimentionList;
        /// <summary>間引き数</summary>
        protected long m_lThinOutDataCount;

        /// <summary>溜めているデータを設定する</summary>
        public void SetStoreData(HySTimeSeriesBase csData) { m_csStoreData = csData; }
        /// <summary>溜めているデータを取得する</summary>
        public HySTimeSeriesBase GetStoreData() { return m_csStoreData; }
        /// <summary>登録番号を設定する</summary>
        public void SetCalResultRegistNo(long lNo) { m_lCalResultRegistNo = lNo; }
        /// <summary>登録番号を取得する</summary>
        public long GetCalResultRegistNo() { return m_lCalResultRegistNo; }
        /// <summary>最終時刻を設定する</summary>
        public void SetLastTime(HySTime csTime) { m_csLastTime = csTime.Clone(); }
        /// <summary>最終時刻を取得する</summary>
        public HySTime GetLastTime() { return m_csLastTime; }
        /// <summary>データ型を設定する</summary>
        public void SetStoreDataType(HySObjectKind csKind) { m_csStoreDataType = csKind; }
        /// <summary>データ型を取得する</summary>
        public HySObjectKind GetStoreDataType() { return m_csStoreDataType; }
        /// <summary>次元毎のセル数を設定する</summary>
        public void SetStoreDataDimentionList(HySLong[] csList) { m_csStoreDataDimentionList = csList; }
        /// <summary>次元毎のセル数を取得する</summary>
        public HySLong[] GetStoreDataDimentionList() { return m_csStoreDataDimentionList; }
        /// <summary>間引き数を設定する</summary>
        public void SetThinOutDataCount(long lCount) { m_lThinOutDataCount = lCount; }
        /// <summary>間引き数を取得する</summary>
        public long GetThinOutDataCount() { return m_lThinOutDataCount; }
    }
}
