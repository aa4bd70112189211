/*
 * Holds the state carried between steps by the file output model. That state covers the output
 * path, per-cell output file names and HySFile objects, input and output time markers, origin date
 * and simulation start time. It also holds a linked list of pending OutputBasicRecord entries and
 * two output indices. Clone and CopyInfo duplicate this state: some members are shared with the
 * source, and the file objects are rebuilt from their names.
 */
using System;
using System.Collections.Generic;

using CommonMP.BELVOLOR.Interface.Data;

using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;

namespace PridaVia
{
    /// <summary>
    /// ファイル出力モデルの計算情報
    /// </summary>
    [Serializable]
    public class  FileOutputBasicInfo : McCalInfo
    {
        #region メンバー変数

        /// <summary>
        /// 出力ファイルパス
        /// </summary>
        public string m_csOutFileNameWithPath;
        /// <summary>
        /// 全セルの格納先総数
        /// </summary>
        public long m_lAllCellNum;
        /// <summary>
        /// セルのファイル名
        /// </summary>
        public string[] m_csAllOutFileName;
        /// <summary>
        /// 出力ファイル
        /// </summary>
        public HySFile[] m_csAllOutFile;
        /// <summary>
        /// 出力時間範囲
        /// </summary>
        public HySTime m_csOutTimeRange;
        /// <summary>
        ///  オリジン時刻
        /// </summary>
        public HySTime m_csOriginTime;
        /// <summary>
        /// オリジン時刻 年
        /// </summary>
        public long m_lOriginYear;
        /// <summary>
        /// オリジン時刻 月
        /// </summary>
        public long m_lOriginMonth;
        /// <summary>
        /// オリジン時刻 日
        /// </summary>
        public long m_lOriginDay;
        /// <summary>
        /// シミュレーション開始時刻
        /// </summary>
        public HySTime m_csStartTime;
        /// <summary>
        /// 最後に入力した時間
        /// </summary>
        public HySTime m_csLastINTime;
        /// <summary>
        /// 最後に出力した時間
        /// </summary>
        public HySTime m_csLastOutTime;
        /// <summary>
        /// データリスト
        /// </summary>
        public LinkedList<OutputBasicRecord> m_csDataList;
        /// <summary>
        /// 出力配列データのインデックス
        /// </summary>
        public long m_lOutDataIdx;
        /// <summary>
        /// 出力配列データのインデックス セルひとつぶん
        /// </summary>
        public long m_lOutDataIdxInCell;
        #endregion メンバー変数

        /// <summary>
        /// 計算情報クローン
        /// </summary>
        /// <returns>ファイル出力モデルの計算情報のコピー</returns>
        public override McCalInfo Clone()
        {
            // Clone runs CopyInfo on a fresh instance, so the rules noted there apply to clones
            // too.
            FileOutputBasicInfo csFileOutputBasicInfo = new FileOutputBasicInfo();
            csFileOutputBasicInfo.CopyInfo(this);
            return csFileOutputBasicInfo;
        }

        /// <summary>
        /// 引数内の情報を自身にコピーします。
        /// </summary>
        /// <param name="csOrgInfo">情報取得先</param>
        /// <returns>処理結果(True:正常終了 False:異常終了)</returns>
        public override bool CopyInfo(McCalInfo csOrgInfo)
        {
            // The cast throws InvalidCastException if the source is another McCalInfo type.
            FileOutputBasicInfo csOrgFileOutputBasicInfo = (FileOutputBasicInfo)csOrgInfo;
            m_csOutFileNameWithPath = csOrgFileOutputBasicInfo.m_csOutFileNameWithPath;
            // Only the last input and last output times are cloned here; a null in either throws
            // NullReferenceException.
            m_csLastINTime = csOrgFileOutputBasicInfo.m_csLastINTime.Clone();
            m_csLastOutTime = csOrgFileOutputBasicInfo.m_csLastOutTime.Clone();
            // The record list is shared by reference, so both objects work on the same queue.
            m_csDataList = csOrgFileOutputBasicInfo.m_csDataList;
            // m_lOutDataIdx is copied but m_lOutDataIdxInCell is not, so a copy made by Clone has
            // it at 0.
            m_lOutDataIdx = csOrgFileOutputBasicInfo.m_lOutDataIdx;
            m_csStartTime = csOrgFileOutputBasicInfo.m_csStartTime;
            m_csOutTimeRange = csOrgFileOutputBasicInfo.m_csOutTimeRange;
            m_csOriginTime = csOrgFileOutputBasicInfo.m_csOriginTime;
            m_lOriginYear = csOrgFileOutputBasicInfo.m_lOriginYear;
            m_lOriginMonth = csOrgFileOutputBasicInfo.m_lOriginMonth;
            m_lOriginDay = csOrgFileOutputBasicInfo.m_lOriginDay;
            m_lAllCellNum = csOrgFileOutputBasicInfo.m_lAllCellNum;
            // Both arrays are sized by the copied cell count, and a negative count throws
            // OverflowException. A source name array shorter than the count throws
            // IndexOutOfRangeException in the loop below.
            m_csAllOutFile = new HySFile[m_lAllCellNum];
            m_csAllOutFileName = new string[m_lAllCellNum];
            for (long l_Cnt = 0; l_Cnt < m_lAllCellNum; l_Cnt++)
            {
                m_csAllOutFileName[l_Cnt] = (string)csOrgFileOutputBasicInfo.m_csAllOutFileName[l_Cnt].Clone();
                // New HySFile objects are built from the cloned names instead of taking the
                // source's objects, so the copy holds its own file objects.
                m_csAllOutFile[l_Cnt] = new HySFile(m_csAllOutFileName[l_Cnt]);
            }
            return true;
        }
    }
}
