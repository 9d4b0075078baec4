using Game.Base.Packets;
using TCP_CLIENT.Base;

namespace Packets.Server
{
    /// <summary>
    /// A MESSAGE frame: its first byte is the command, the rest goes to the message handler.
    /// </summary>
    [PacketHandler((int)ePacketType.MESSAGE, "Server message")]
    public class MessageHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            Message message = new Message((sbyte)packet.ReadByte(), new MessageReader(packet));
            SocketManager.Instance.MessageHandler.onMessage(message);
            return 0;
        }
    }
}
