namespace CommonMP.BELVOLOR.Interface.Model
{
    /// <summary>
    /// 予測計算モデルの基底クラス
    /// </summary>
    public abstract class McForecastModelBase : McStateCalModelBase
    {
    }
}
