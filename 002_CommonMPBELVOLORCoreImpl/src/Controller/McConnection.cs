/*
 * Links an upstream send port to a downstream receive port and hands one McTranInfo object to both
 * ends. The static factories create each port through its element, set its ID, register it, and
 * return the connection. For links that cross a group boundary, a port registered on the group is
 * paired with an unregistered inner port. SetTranInfo must be called before SetProperty or
 * SetOnlineProperty, since those write into the stored transmission data.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// 接続：上流要素の送信ポートと下流要素の受信ポートを作って結び、両方に同じ伝送データを持たせる
    /// </summary>
    public class McConnection
    {
        /// <summary>接続ID</summary>
        protected HySID m_csID;
        /// <summary>送信ポート</summary>
        protected McSendPort m_csSendPort;
        /// <summary>受信ポート</summary>
        protected McReceivePort m_csReceivePort;
        /// <summary>伝送データ</summary>
        protected McTranInfo m_csTranInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected McConnection(McSendPort csSendPort, McReceivePort csReceivePort)
        {
            m_csSendPort = csSendPort;
            m_csReceivePort = csReceivePort;
            // Only the receive end learns its partner; the send port keeps no reference back to
            // the receiver.
            m_csReceivePort.SetPartnerPort(csSendPort);
        }
        /// <summary>要素間の接続を作る</summary>
        public static McConnection CreateConnection(HySIdentifier csSendPortID, McCmnElement csUpper, HySIdentifier csReceivePortID, McCmnElement csLower)
        {
            McSendPort csSendPort = csUpper.CreateSendPort();
            // The IDs must really be HySID objects, because the cast throws for any other
            // HySIdentifier.
            csSendPort.SetID((HySID)csSendPortID);
            csUpper.AddSendPort(csSendPort);
            McReceivePort csReceivePort = csLower.CreateReceivePort();
            csReceivePort.SetID((HySID)csReceivePortID);
            csLower.AddReceivePort(csReceivePort);
            return new McConnection(csSendPort, csReceivePort);
        }
        /// <summary>グループの外から内の要素への接続を作る（グループの受信ポートと内側の送信ポート）</summary>
        public static McConnection CreateExternalINConnection(HySIdentifier csSendPortID, McGrElement csGroup, HySIdentifier csReceivePortID, McCmnElement csLower)
        {
            // The group's outer receive port and the inner send port both take the send-port ID,
            // so one ID names both sides of the boundary.
            McReceivePort csOuterPort = csGroup.CreateReceivePort();
            csOuterPort.SetID((HySID)csSendPortID);
            csGroup.AddReceivePort(csOuterPort);
            // The inner send port is owned by the group but is not added to its send ports; only
            // this connection refers to it.
            McSendPort csInnerPort = new McInnerSndPort();
            csInnerPort.SetID((HySID)csSendPortID);
            csInnerPort.SetElement(csGroup);
            McReceivePort csReceivePort = csLower.CreateReceivePort();
            csReceivePort.SetID((HySID)csReceivePortID);
            csLower.AddReceivePort(csReceivePort);
            return new McConnection(csInnerPort, csReceivePort);
        }
        /// <summary>内の要素からグループの外への接続を作る（グループの送信ポートが伝送データを受け継ぐ）</summary>
        public static McConnection CreateExternalOUTConnection(HySIdentifier csSendPortID, McCmnElement csUpper, HySIdentifier csReceivePortID, McGrElement csGroup)
        {
            McSendPort csSendPort = csUpper.CreateSendPort();
            csSendPort.SetID((HySID)csSendPortID);
            csUpper.AddSendPort(csSendPort);
            // The group's outer send port takes the receive-port ID, which also names the inner
            // receive port.
            McSendPort csOuterPort = csGroup.CreateSendPort();
            csOuterPort.SetID((HySID)csReceivePortID);
            csGroup.AddSendPort(csOuterPort);
            McReceivePort csInnerPort = new McReceivePort();
            csInnerPort.SetID((HySID)csReceivePortID);
            csInnerPort.SetElement(csGroup);
            McConnection csConnection = new McConnection(csSendPort, csInnerPort);
            // Kept so that SetTranInfo gives the group's outer send port the same object the inner
            // element writes. Data leaving the group is therefore the upstream element's output
            // itself.
            csConnection.m_csOuterSendPort = csOuterPort;
            return csConnection;
        }
        /// <summary>グループの外へ送る送信ポート（外への接続のみ）</summary>
        protected McSendPort m_csOuterSendPort;

        /// <summary>接続IDを設定する</summary>
        public void SetID(HySID csID)
        {
            m_csID = csID;
        }
        /// <summary>接続IDが等しいか</summary>
        public bool Equal(HySIdentifier csID)
        {
            // Connections made by the factories have no ID until SetID is called, and until then
            // never match.
            return m_csID != null && m_csID.Equals(csID);
        }
        /// <summary>両端のポートに伝送データを持たせる</summary>
        public void SetTranInfo(McTranInfo csTranInfo)
        {
            // All ends receive the same instance, so a value written at the send side is read
            // as-is at the receive side.
            m_csTranInfo = csTranInfo;
            m_csSendPort.SetTranInfo(csTranInfo);
            m_csReceivePort.SetTranInfo(csTranInfo);
            if (m_csOuterSendPort != null)
            {
                m_csOuterSendPort.SetTranInfo(csTranInfo);
            }
        }
        /// <summary>伝送データの種類を設定する（伝送データと同じ）</summary>
        public void SetTranInfoKind(McTranInfo csTranInfo)
        {
            // Only the connection's own reference changes here; the ports keep whatever they had.
            m_csTranInfo = csTranInfo;
        }
        /// <summary>送信ポートを取得する</summary>
        public McSendPort GetSendPort()
        {
            return m_csSendPort;
        }
        /// <summary>受信ポートを取得する</summary>
        public McReceivePort GetReceivePort()
        {
            return m_csReceivePort;
        }
        /// <summary>接続IDのときだけ伝送データにプロパティを設定する</summary>
        public bool SetProperty(HySID csID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo)
        {
            // A foreign ID returns false without touching anything, so callers can offer one
            // setting to every connection in turn.
            if (!Equal(csID))
            {
                return false;
            }
            m_csTranInfo.SetProperty(csMdlInfo.GetPropertyInfo());
            return true;
        }
        /// <summary>接続IDのときだけ伝送データに計算途中のプロパティを設定する</summary>
        public bool SetOnlineProperty(HySID csID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo)
        {
            if (!Equal(csID))
            {
                return false;
            }
            m_csTranInfo.SetOnlineProperty(csMdlInfo.GetPropertyInfo());
            return true;
        }
    }
}
