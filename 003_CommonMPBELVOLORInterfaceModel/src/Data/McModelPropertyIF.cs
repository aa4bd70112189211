namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// モデルのプロパティ情報インターフェース
    /// </summary>
    public interface McModelPropertyIF : McPropertyInfoRoot
    {
    }
}
