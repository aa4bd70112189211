using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.Interface.Model
{
    /// <summary>
    /// 計算モデルインターフェース（要素から操作される）
    /// </summary>
    public interface McCalModel
    {
        /// <summary>計算用データを設定する</summary>
        void SetCalInfo(McCalInfo csCalInfo);
        /// <summary>計算用データを取得する</summary>
        McCalInfo GetCalInfo();
        /// <summary>プロパティを設定する</summary>
        bool SetProperty(McPropertyInfoRoot csPropertyInfo);
    }
}
