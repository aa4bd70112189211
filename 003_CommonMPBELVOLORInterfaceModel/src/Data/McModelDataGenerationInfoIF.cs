using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// モデル自動生成の情報（モデル毎のパラメータファイル名）
    /// </summary>
    public interface McModelDataGenerationInfoIF : HySDataRoot, HySVersionManagement
    {
    }
}
