using System;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 収束計算（繰り返し計算）グループの演算データの基底クラス
    /// </summary>
    [Serializable]
    public abstract class McConvergenceInfo : McCalInfo
    {
    }
}
