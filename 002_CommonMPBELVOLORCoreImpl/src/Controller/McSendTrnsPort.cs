namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// グループの外へ送る送信ポート
    /// </summary>
    public class McSendTrnsPort : McSendPort
    {
    }
}
