using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// プロパティ情報・初期情報の基底インターフェース
    /// </summary>
    public interface McPropertyInfoRoot
    {
        /// <summary>モデル種別を取得する</summary>
        HySObjectKind GetModelKind();
    }
}
