using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 時系列型の伝送データ
    /// </summary>
    public interface McTranInfoIFTimeSeriesType
    {
        /// <summary>最新の時刻が指定時刻より後か</summary>
        bool After(HySTime csTime);
    }
}
