/*
 * Single-cell form of the one-dimensional cell-array series: every record is an array of exactly
 * one cell, and the cursor getter returns that cell. Pooling, adding and copying come from the
 * parent. This class changes only the kind check, cloning and the reported transfer kind.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// 単一セル時系列の伝送情報：１セルのレコードを時刻順に保持する
    /// </summary>
    [Serializable]
    public class McTimeSeriesSingleCellTranInfo : McTimeSeriesD1CellArrayTranInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="csPropertyInfo">伝送プロパティ（セル数は１）</param>
        public McTimeSeriesSingleCellTranInfo(McPropertyInfoRoot csPropertyInfo)
            : base(csPropertyInfo)
        {
        }
        /// <summary>
        /// コンストラクタ（セル内の値の数と保持レコード数）
        /// </summary>
        protected McTimeSeriesSingleCellTranInfo(long lDataDimInCell, long lMaxDataNum)
            : base(1, lDataDimInCell, lMaxDataNum)
        {
        }
        /// <summary>カーソル位置のセルを取得する</summary>
        public new HySCellData GetCursorData()
        {
            // Index 0 is the only cell. Because the method hides the parent's with new, the cell
            // is returned only when the call is made through this type.
            return ((HySCellArray)base.GetCursorData()).GetCell(0);
        }
        /// <summary>同じ種類か</summary>
        public override bool SameKind(McTranInfo csTranInfo)
        {
            // This is narrower than the parent's check, so CopyInfo from a plain one-dimensional
            // series fails here, although the parent accepts this class.
            return csTranInfo is McTimeSeriesSingleCellTranInfo;
        }
        /// <summary>複製を作る</summary>
        public override McTranInfo Clone()
        {
            // Clone must build this subclass, because the parent's Clone would produce a parent
            // instance with the wrong kind.
            McTimeSeriesSingleCellTranInfo csRet = new McTimeSeriesSingleCellTranInfo(m_lDataDimInCell, m_lMaxDataNum);
            csRet.CopyInfo(this);
            return csRet;
        }
        /// <summary>伝送データ種別を取得する</summary>
        public override HySObjectKind GetTranInfoKind()
        {
            return McTranInfoDefine.SINGLE_CELL_SERIAL;
        }
    }
}
