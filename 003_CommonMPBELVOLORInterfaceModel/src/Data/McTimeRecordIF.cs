using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// １レコードの伝送データ（新しい時刻のときだけ複写する）
    /// </summary>
    public interface McTimeRecordIF : HySTimeRecordIF
    {
    }
}
