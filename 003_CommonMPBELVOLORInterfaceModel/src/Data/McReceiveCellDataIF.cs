using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 受信データ（モデルが上流から受け取るセル）
    /// </summary>
    public interface McReceiveCellDataIF
    {
        /// <summary>受信パターンIDを取得する</summary>
        HySID GetReceivePatternID();
        /// <summary>上流要素のIDを取得する</summary>
        HySID GetUpperElementID();
        /// <summary>補間する時刻を設定する</summary>
        void SetCurrentTime(HySTime csTime);
        /// <summary>設定時刻に補間したセルを取得する</summary>
        HySCellData GetInterpolatedCell(long lCellIdx);
        /// <summary>セルから受信パターンの値番号の値を取得する</summary>
        double Data(HySCellData csCell, long lValIdx);
        /// <summary>セルから受信パターンの最初の値を取得する</summary>
        double Data(HySCellData csCell);
        /// <summary>読み出す伝送データを設定する</summary>
        void SetTranInfo(McTranInfo csTranInfo);
        /// <summary>値の位置を取得する</summary>
        McCellDataGetter GetCellDataGetter();
    }
}
