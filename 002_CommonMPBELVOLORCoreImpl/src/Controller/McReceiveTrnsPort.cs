namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// グループの外から受ける受信ポート
    /// </summary>
    public class McReceiveTrnsPort : McReceivePort
    {
    }
}
