namespace CommonMP.BELVOLOR.Interface
{
    /// <summary>
    /// BELVOLOR の全インターフェースの基底
    /// </summary>
    public interface McRoot
    {
    }
}
