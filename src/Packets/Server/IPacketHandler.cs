/*
 * Contract for handlers that each take one incoming packet and return an integer result.
 */
using Game.Base.Packets;

namespace Packets.Server
{
	public interface IPacketHandler
	{
		int HandlePacket(GSPacketIn packet);
	}
}
