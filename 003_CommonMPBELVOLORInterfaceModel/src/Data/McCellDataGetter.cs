/*
 * Serializable holder of an index array used to read values from a received cell.
 */
using System;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 受信セルから読む値の位置（受信側の値番号→セル内の位置）
    /// </summary>
    [Serializable]
    public class McCellDataGetter
    {
        /// <summary>セル内の位置</summary>
        protected long[] m_lIdx;

        /// <summary>コンストラクタ</summary>
        public McCellDataGetter(long[] lIdx)
        {
            // Keeps the caller's array without copying it, so GetIdx and the caller share the same
            // array.
            m_lIdx = lIdx;
        }
        /// <summary>セル内の位置を取得する</summary>
        public long[] GetIdx()
        {
            return m_lIdx;
        }
    }
}
