namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// セル型モデルのプロパティ情報インターフェース（受信・送信パターンを持つ）
    /// </summary>
    public interface McCellModelPropertyIF : McModelPropertyIF
    {
    }
}
