namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// 収束計算グループの制御モデル
    /// </summary>
    public class McConvergenceCtl : McGrElementCtl
    {
    }
}
