namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// プロパティ情報・初期情報の基底インターフェース
    /// </summary>
    public interface McPropertyInfoRoot
    {
    }
}
