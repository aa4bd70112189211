namespace CommonMP.BELVOLOR.Interface.Controller
{
    /// <summary>
    /// 要素のポート（接続の端）
    /// </summary>
    public interface McPort
    {
    }
}
