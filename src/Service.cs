using Game.Base.Packets;

/// <summary>
/// Requests about resources, and the server's text messages.
/// </summary>
public class Service
{
    private static Service m_instance;

    public static Service Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Service();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Asks for resources: -1 the file count of a download, 2 the named files ("a|b"), 3 done.
    /// The request goes in the MESSAGE group under the same command (-74) as the answers.
    /// </summary>
    public void getResource(int action, object param = null, string fileNames = null)
    {
        GSPacketIn packet = new GSPacketIn((int)ePacketType.MESSAGE);
        packet.WriteByte(unchecked((byte)-74));
        packet.WriteByte((byte)action);
        if (fileNames != null)
        {
            packet.WriteString(fileNames);
        }
        SenderPacket.Instance.SocketMgr.Socket.LoginServer.SendTCP(packet);
    }

    public void getMess(string text)
    {
        DialogMsg.Instance.ShowMessageBox(text, true);
    }
}
