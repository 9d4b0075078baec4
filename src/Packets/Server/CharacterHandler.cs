using System.Collections.Generic;
using System.Linq;
using Game.Base.Packets;
using Newtonsoft.Json;

namespace Packets.Server
{
    /// <summary>
    /// The CHARACTER group's replies, by their first byte. No enum names them: a reply to a request
    /// takes the request's number, and one that no request asks for the next free number after them.
    /// 0: open the inventory (the answer to 0/0).
    /// 4, 5, 7: a line said in the zone, said privately, said to the world (a WorldChat, JSON), as
    /// 0/4, 0/5 and 0/7 send them.
    /// 16: the zones of the map (a list, see Choices), as 0/16 asks.
    /// 22: the capsule's maps (a list of map ids), as 0/22 asks.
    /// 26: another player invites the character to a PvP match (id, name), as 0/26 asks.
    /// 40: open the storage beside the bag.
    /// 41, 42: a system notice, a guild notice (text) to scroll.
    /// 43: a pet tip (text, parts split by '|').
    /// 44: the disciple's rename input, for the rename item at this place of the bag (int), which 4/12
    /// sends back with the name.
    /// 45: open the strengthen, hole or mosaic panel (StrengThenBagOpenType, byte) beside the bag.
    /// 46: open the fusion panel beside the bag, for this fusion (int), which 4/9 sends back.
    /// 47: the character has died: the revive dialog with this text, whose choice sends 0/23.
    /// 48, 49: the wish list and the blind bag list (a title, then a list of ids or levels), whose
    /// choices send 0/33 and 0/34.
    /// </summary>
    [PacketHandler((int)ePacketType.CHARACTER, "Character")]
    public class CharacterHandler : IPacketHandler
    {
        public int HandlePacket(GSPacketIn packet)
        {
            byte type = packet.ReadByte();
            switch (type)
            {
                case 0:
                    InventoryManager.Instance.OpenInventory(true);
                    break;
                case 16:
                    Utils.Rows(GameObjectManager.Instance.AreaChangeZone, GameObjectManager.Instance.Perfab_ChangeZoneSlot, Choices(packet),
                        (SlotChangeZone slot, ActionListenerInfo zone) =>
                        {
                            slot.ID = (int)zone.param;
                            slot.Label.text = zone.label;
                        });
                    InventoryManager.Instance.OpenChangeZone(true);
                    break;
                case 22:
                    InventoryManager.Instance.OpenCapsule(Choices(packet));
                    break;
                case 4:
                case 5:
                case 7:
                    WorldChatManager.WorldChat chat = JsonConvert.DeserializeObject<WorldChatManager.WorldChat>(packet.ReadObject());
                    WorldChatManager.Instance.AddChat(chat);
                    if (type == 4)
                    {
                        WorldChatManager.Instance.ShowBubble(chat);
                    }
                    break;
                case 26:
                    InventoryManager.Instance.Panel_CharacterInterract.GetComponent<CharInteractInfo>()
                        .Invite(OpenAlertType.PVP, packet.ReadInt(), packet.ReadString());
                    break;
                case 40:
                    InventoryManager.Instance.OpenStogare(true);
                    break;
                case 41:
                    lock (GameCanvasManager.Instance.ListSysNoticeMes)
                    {
                        GameCanvasManager.Instance.ListSysNoticeMes.Add(packet.ReadString());
                    }
                    break;
                case 42:
                    lock (GameCanvasManager.Instance.ListGuildMes)
                    {
                        GameCanvasManager.Instance.ListGuildMes.Add(packet.ReadString());
                    }
                    break;
                case 43:
                    GameCanvasManager.Instance.PetTips.Show(packet.ReadString());
                    break;
                case 44:
                    ChatBoxManager.Instance.OpenInputDiscipleName(packet.ReadInt());
                    break;
                case 45:
                    StrengthenManager.Instance.Open((StrengthenManager.StrengThenBagOpenType)packet.ReadByte());
                    break;
                case 46:
                    FusionManager.Instance.FusionID = packet.ReadInt();
                    InventoryManager.Instance.OpenFusion(true);
                    break;
                case 47:
                    DialogMsg.Instance.ShowMessageBox(packet.ReadString(), new List<ActionListenerInfo>
                    {
                        new ActionListenerInfo { label = "Hồi sinh", action = EnumIActionListener.LEAVE_FROM_DEAD }
                    }, false, true);
                    break;
                case 48:
                    DialogMsg.Instance.CallButton(packet.ReadString(), Choices(packet, EnumIActionListener.WISH_GOTO));
                    break;
                case 49:
                    DialogMsg.Instance.CallButton(packet.ReadString(), Choices(packet, EnumIActionListener.BLIND_BAG_SELECT));
                    break;
            }
            return 0;
        }

        /// <summary>
        /// A list of choices: the count, then each one's id (its param) and label, with this action.
        /// </summary>
        internal static List<ActionListenerInfo> Choices(GSPacketIn packet, EnumIActionListener action = EnumIActionListener.CLOSE_MSG_BOX)
        {
            return Enumerable.Range(0, packet.ReadInt())
                .Select(i => new ActionListenerInfo { param = packet.ReadInt(), label = packet.ReadString(), action = action }).ToList();
        }
    }
}
