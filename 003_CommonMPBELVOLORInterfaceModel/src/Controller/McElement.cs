using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Controller
{
    /// <summary>
    /// 要素インターフェース（計算モデルを持つネットワークの節点）
    /// </summary>
    public interface McElement
    {
        /// <summary>
        /// 要素の識別子を取得する
        /// </summary>
        HySIdentifier GetID();
    }
}
