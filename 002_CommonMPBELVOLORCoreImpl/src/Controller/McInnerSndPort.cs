namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// グループの外から受けたデータを内の要素へ送る送信ポート
    /// </summary>
    public class McInnerSndPort : McSendPort
    {
    }
}
