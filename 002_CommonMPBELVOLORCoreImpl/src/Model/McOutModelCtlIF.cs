namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// 出力モデル（グループ内で最後に計算される）
    /// </summary>
    public interface McOutModelCtlIF
    {
    }
}
