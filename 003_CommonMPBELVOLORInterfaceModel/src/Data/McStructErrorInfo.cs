using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// モデル構造チェックの結果を集める
    /// </summary>
    public interface McStructErrorInfo
    {
        /// <summary>エラーを追加する</summary>
        void AddCheckErrorData(HySIdentifier csID, HySObjectKind csModelKind, string sMessage);
        /// <summary>計算時のエラーを追加する</summary>
        void AddSimuErrorData(HySIdentifier csID, HySObjectKind csModelKind, string sMessage);
        /// <summary>警告を追加する</summary>
        void AddCheckWarningData(HySIdentifier csID, HySObjectKind csModelKind, string sMessage);
    }
}
