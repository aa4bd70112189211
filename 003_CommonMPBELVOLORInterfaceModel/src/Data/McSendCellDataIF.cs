using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 送信データ（モデルが下流へ送るセル）
    /// </summary>
    public interface McSendCellDataIF : HySDataRoot
    {
        /// <summary>送信パターンIDを取得する</summary>
        HySID GetSendPatternID();
        /// <summary>下流要素のIDを取得する</summary>
        HySID GetLowerElementID();
        /// <summary>送信パターンを設定する</summary>
        void SetTranInfoPattern(McTranInfoPatternPropertyIF csPattern);
        /// <summary>IDを設定する</summary>
        void SetID(HySID csID);
        /// <summary>送信する１次元セルを用意する</summary>
        HySCellData[] PrepareSendCellD1();
        /// <summary>送信する２次元セルを用意する</summary>
        HySCellData[,] PrepareSendCellD2();
        /// <summary>送信データの時刻を設定する</summary>
        void SetCurrentTime(HySTime csTime);
        /// <summary>次元数を取得する（各次元のセル数とセル内の値の数）</summary>
        long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3, ref long lDimInCell);
        /// <summary>用意したセルを送信する</summary>
        void SendData();
    }
}
