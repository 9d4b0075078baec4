using System.Collections.Generic;
using System.Linq;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The NPC_INTERACT group's replies, by their first byte (NpcInteractPacketType): TALK is what an
    /// NPC says when talked to (9/0): the NPC, its words and its menu (a list of the requests the
    /// buttons stand for, see CharacterHandler.Choices); the magic tree also opens its window. EVENT_LIST shows
    /// the event maps (a list, see CharacterHandler.Choices), as 9/11 asks. GACHA_REQUEST_OPEN and
    /// LIMIT_REQUEST_OPEN ask for the code that 9/14 and 9/16 send. EVENT_LOTTERY_REQUEST_OPEN opens the
    /// lottery (the NPC, then the count and each ticket type's price in gold, the same in gems),
    /// EVENT_LOTTERY_LIST and EVENT_LOTTERY_MYLOGS show the drawings' results and the character's
    /// tickets (JSON). AWARD_GET_OPEN opens an active award (its id, its rows as JSON).
    /// </summary>
    [PacketHandler((int)ePacketType.NPC_INTERACT, "NPC interaction")]
    public class NpcInteractHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            switch ((NpcInteractPacketType)packet.ReadByte())
            {
                case NpcInteractPacketType.TALK:
                    NpcInfo npc = ZoneManager.Instance.FindNPC(packet.ReadInt());
                    string words = packet.ReadString();
                    NpcObjManage talker = npc.ObjectNPC.GetComponent<NpcObjManage>();
                    NpcCanvas bubble = talker.Canvas.GetComponent<NpcCanvas>();
                    bubble.ShowMes(words, bubble.CountDown);
                    if (npc.Id == ModelManager.Instance.MAGIC_TREE_ID)
                    {
                        talker.MagicTree.windows.SetActive(true);
                    }
                    ShopManager.Instance.NpcId = npc.Id;
                    List<ActionListenerInfo> menu = CharacterHandler.Choices(packet, EnumIActionListener.NPC_BUTTON);
                    menu.ForEach(button => button.param = ((NpcInteractPacketType)(int)button.param, button.label));
                    DialogMsg.Instance.CallButton(words, menu);
                    break;
                case NpcInteractPacketType.EVENT_LIST:
                    Utils.Rows(GameObjectManager.Instance.AreaEventList, GameObjectManager.Instance.Perfab_EventInfoSlot, CharacterHandler.Choices(packet),
                        (SlotEventInfo slot, ActionListenerInfo map) =>
                        {
                            slot.ID = (int)map.param;
                            slot.Label.text = map.label;
                        });
                    InventoryManager.Instance.OpenEventList(true);
                    break;
                case NpcInteractPacketType.GACHA_REQUEST_OPEN:
                    ChatBoxManager.Instance.OpenInputGacha();
                    break;
                case NpcInteractPacketType.LIMIT_REQUEST_OPEN:
                    ChatBoxManager.Instance.OpenInputLimit();
                    break;
                case NpcInteractPacketType.EVENT_LOTTERY_REQUEST_OPEN:
                    LotteryManager.Instance.Open(packet.ReadInt(), Prices(packet), Prices(packet));
                    break;
                case NpcInteractPacketType.EVENT_LOTTERY_LIST:
                    LotteryManager.Instance.ShowResults(JsonConvert.DeserializeObject<List<LotteryManager.LotteryResult>>(packet.ReadObject()));
                    break;
                case NpcInteractPacketType.EVENT_LOTTERY_MYLOGS:
                    LotteryManager.Instance.ShowMyLogs(JsonConvert.DeserializeObject<List<LotteryManager.LotteryLog>>(packet.ReadObject()));
                    break;
                case NpcInteractPacketType.AWARD_GET_OPEN:
                    ActiveMgr.Instance.Open(packet.ReadInt(), JsonConvert.DeserializeObject<List<ActiveMgr.ActiveRow>>(packet.ReadObject()));
                    break;
            }
            return 0;
        }

        private static List<long> Prices(GSPacketIn packet)
        {
            return Enumerable.Range(0, packet.ReadInt()).Select(i => packet.ReadLong()).ToList();
        }
    }
}
