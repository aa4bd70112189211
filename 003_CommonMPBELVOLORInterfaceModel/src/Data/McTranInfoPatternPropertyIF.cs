using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 伝送パターン（モデルの受信・送信ポートの型）インターフェース
    /// </summary>
    public interface McTranInfoPatternPropertyIF : HySDataRoot
    {
        /// <summary>パターンIDを取得する</summary>
        HySID GetPatternID();
    }
}
