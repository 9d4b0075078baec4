using System.Collections.Generic;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The NPC_INTERACT group's replies, by their first byte (NpcInteractPacketType): EVENT_LIST shows
    /// the event maps (a list, see CharacterHandler.Choices), as 9/11 asks; AWARD_GET_OPEN opens an
    /// active award (its id, its rows as JSON).
    /// </summary>
    [PacketHandler((int)ePacketType.NPC_INTERACT, "NPC interaction")]
    public class NpcInteractHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch ((NpcInteractPacketType)packet.ReadByte())
            {
                case NpcInteractPacketType.EVENT_LIST:
                    Utils.Rows(GameObjectManager.Instance.AreaEventList, GameObjectManager.Instance.Perfab_EventInfoSlot, CharacterHandler.Choices(packet),
                        (SlotEventInfo slot, ActionListenerInfo map) =>
                        {
                            slot.ID = (int)map.param;
                            slot.Label.text = map.label;
                        });
                    InventoryManager.Instance.OpenEventList(true);
                    break;
                case NpcInteractPacketType.AWARD_GET_OPEN:
                    ActiveMgr.Instance.Open(packet.ReadInt(), JsonConvert.DeserializeObject<List<ActiveMgr.ActiveRow>>(packet.ReadObject()));
                    break;
            }
            return 0;
        }
    }
}
