/*
 * Builds and sends client-to-server game messages for login, map travel and movement, combat,
 * chat, items, guilds, friends, NPC shops, trading, mail, quests and skills. Each method creates
 * one GSPacketIn tagged with an ePacketType code. Most then write a one-byte sub-code and append
 * their arguments in a fixed order before handing the packet to
 * SocketMgr.Socket.LoginServer.SendTCP. Many methods take no arguments and instead read the
 * current selection from other singletons such as Character.Instance, ShopManager.Instance,
 * GuildMgr.Instance, TradeItemManager.Instance and MailManager.Instance, so that state must be set
 * before the call. Nothing here reads a reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Base.Packets;
using UnityEngine;

public class SenderPacket
{
	/// <summary>
	/// Connection holder used by every send; a caller must assign it before the first method that
	/// sends, since each one dereferences SocketMgr.Socket.LoginServer and a null here throws
	/// NullReferenceException.
	/// </summary>
	public SocketManager SocketMgr;

	private static SenderPacket instance;

	/// <summary>
	/// Lazily created singleton: the first read builds the instance and later reads return that
	/// same object, so SocketMgr set once on it is seen by all callers.
	/// </summary>
	public static SenderPacket Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SenderPacket();
			}
			return instance;
		}
	}

	/// <summary>
	/// Sends the credentials followed by a constant false flag, the socket client id, the client
	/// version and a platform tag. The order of these writes is the message layout, so reordering
	/// or inserting a write changes what the receiving side decodes.
	/// </summary>
	public void SendLogin(string username, string password)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.LOGIN);
		gSPacketIn.WriteString(username);
		gSPacketIn.WriteString(password);
		gSPacketIn.WriteBoolean(false);
		gSPacketIn.WriteInt(SocketMgr.Socket.Client.Id);
		gSPacketIn.WriteString(GameCanvasManager.Instance.CLIENT_VERSION);
		// The Windows editor is reported as "Win" alongside the Windows player. Any platform not
		// listed, macOS or Linux for example, sends "Unknown".
		switch (Application.platform)
		{
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsEditor:
			gSPacketIn.WriteString("Win");
			break;
		case RuntimePlatform.Android:
			gSPacketIn.WriteString("Android");
			break;
		case RuntimePlatform.IPhonePlayer:
			gSPacketIn.WriteString("IOS");
			break;
		default:
			gSPacketIn.WriteString("Unknown");
			break;
		}
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Carries only the packet type with no sub-code or payload.
	/// </summary>
	public void SendClientReady()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CLIENT_READY);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Position is rounded to two decimals before being sent, so 12.3456 is sent as about 12.35.
	/// Because the rounded double is cast back to float, the value on the wire is the nearest float
	/// to 12.35, not exactly 12.35. A zero byte follows the sub-code in this layout.
	/// </summary>
	public void CharMove(float X, float Y)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.CHARACTER_MOVE);
		gSPacketIn.WriteByte(0);
		gSPacketIn.WriteFloat((float)Math.Round(X, 2));
		gSPacketIn.WriteFloat((float)Math.Round(Y, 2));
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Layout: sub-code, UFO flag, map name, rounded X and Y, then the reborn flag, which defaults
	/// to false. The coordinates use the same two-decimal rounding as CharMove.
	/// </summary>
	public void SendNextMap(string MapName, float X, float Y, bool isUfo, bool IsReborn = false)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.NEXT_MAP);
		gSPacketIn.WriteBoolean(isUfo);
		gSPacketIn.WriteString(MapName);
		gSPacketIn.WriteFloat((float)Math.Round(X, 2));
		gSPacketIn.WriteFloat((float)Math.Round(Y, 2));
		gSPacketIn.WriteBoolean(IsReborn);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendNextMapWP(int Type)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.NEXT_MAP_WP);
		gSPacketIn.WriteInt(Type);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Shows the loading screen before the request goes out. Nothing here hides it, so a caller
	/// that goes through this path relies on later handling to dismiss it.
	/// </summary>
	public void SendMapGoto(int MapId, bool isUfo)
	{
		GameCanvasManager.Instance.ShowLoading();
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.GOTO_MAP);
		gSPacketIn.WriteBoolean(isUfo);
		gSPacketIn.WriteInt(MapId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Sub-codes under the CHARACTER type in this class are written as bare numbers rather than
	/// enum members, so each literal must match the receiver's table exactly.
	/// </summary>
	public void SendClickButton(int type)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(35);
		gSPacketIn.WriteInt(type);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendCallPlayer(int type, int param)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(36);
		gSPacketIn.WriteInt(type);
		gSPacketIn.WriteInt(param);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendSelectBlindBag(int Lever)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(34);
		gSPacketIn.WriteInt(Lever);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendWishGoto(int idWish)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(33);
		gSPacketIn.WriteInt(idWish);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Looks up the first map whose Code equals the given string and travels to it by id through
	/// SendMapGoto, without UFO mode. If no map matches, nothing is sent and no loading screen
	/// appears. If two maps share a code, the one earlier in MapList wins.
	/// </summary>
	public void SendGoToMapCode(string Code)
	{
		Map map = ModelManager.Instance.AllItemTemplate.MapList.Where((Map p) => p.Code == Code).FirstOrDefault();
		if (map != null)
		{
			SendMapGoto(map.id, isUfo: false);
		}
	}

	/// <summary>
	/// Like SendMapGoto, shows the loading screen first. It writes only the event id, with no UFO
	/// flag.
	/// </summary>
	public void SendGoToEventMap(int Id)
	{
		GameCanvasManager.Instance.ShowLoading();
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.GOTO_MAPEVENT);
		gSPacketIn.WriteInt(Id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Sends a MAP packet whose sub-code is the literal 30 and which has no payload.
	/// </summary>
	public void GetCooldown()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte(30);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Sends the socket client id ahead of the two names and the character-type byte, mirroring the
	/// client id that SendLogin sends.
	/// </summary>
	internal void SendCreateCharacter(string tempUserName, string NickName, byte mgrCurrentCharType)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(20);
		gSPacketIn.WriteInt(SocketMgr.Socket.Client.Id);
		gSPacketIn.WriteString(tempUserName);
		gSPacketIn.WriteString(NickName);
		gSPacketIn.WriteByte(mgrCurrentCharType);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendCreateAccount(string username, string password, string email)
	{
		// The stored "AccountInfo" value's name is sent: the pieces between the first and the last
		// three, as a name may hold '-'. If the key is missing, GetString returns an empty string,
		// Split yields a single element, and the Join throws ArgumentOutOfRangeException before
		// anything is sent.
		string[] array = PlayerPrefs.GetString("AccountInfo").Split('-');
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(31);
		gSPacketIn.WriteString(username);
		gSPacketIn.WriteString(password);
		gSPacketIn.WriteString(email);
		// Worked example: a stored value "a-b-c-d-e-f" splits into six pieces, and Join starts at
		// index 1 with count 6 - 4 = 2, which rejoins "b-c". With exactly four pieces the count is
		// zero and an empty string is sent.
		gSPacketIn.WriteString(string.Join("-", array, 1, array.Length - 4));
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendOpenInventory()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(0);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The gift code id comes from Character.Instance.SelectedGiftcodeId, not from a parameter, so
	/// the selection must be made before this is called.
	/// </summary>
	public void SendGiftCode(string Code)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(18);
		gSPacketIn.WriteInt(Character.Instance.SelectedGiftcodeId);
		gSPacketIn.WriteString(Code);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendRankeRequestOpen()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(13);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Acts on the item stored in Character.Instance.ItemSelect. BagType is narrowed to byte before
	/// being written as an int, so in the default unchecked context only its low 8 bits are sent,
	/// for example 300 becomes 44.
	/// </summary>
	public void ItemUse()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_USE);
		gSPacketIn.WriteInt((byte)Character.Instance.ItemSelect.BagType);
		gSPacketIn.WriteInt(Character.Instance.ItemSelect.Place);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Unlike ItemUse, ItemDrop and ItemSplit, BagType is written here without the byte cast, so
	/// its full int value is sent along with the source place and the target bag.
	/// </summary>
	public void ItemMove(int toBag)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_MOVE);
		gSPacketIn.WriteInt(Character.Instance.ItemSelect.BagType);
		gSPacketIn.WriteInt(Character.Instance.ItemSelect.Place);
		gSPacketIn.WriteInt(toBag);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void ItemDrop()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_DROP);
		gSPacketIn.WriteInt((byte)Character.Instance.ItemSelect.BagType);
		gSPacketIn.WriteInt(Character.Instance.ItemSelect.Place);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The split amount comes from Character.Instance.Info.CurrentTachItemCount, which must hold
	/// the chosen count when this runs. BagType is narrowed to byte as in ItemUse.
	/// </summary>
	public void ItemSplit()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_SPLIT);
		gSPacketIn.WriteInt((byte)Character.Instance.ItemSelect.BagType);
		gSPacketIn.WriteInt(Character.Instance.ItemSelect.Place);
		gSPacketIn.WriteInt(Character.Instance.Info.CurrentTachItemCount);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendTitleUse(int TitleID)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(39);
		gSPacketIn.WriteInt(TitleID);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendUseItemHealth()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_HEALTH_USE);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The open type goes first as a single byte, ahead of the three int ids, so its enum values
	/// must fit in 0–255 to arrive intact.
	/// </summary>
	public void SendStrengthenItem(int EquipItemId, int PropItemId, int buaId, StrengthenManager.StrengThenBagOpenType opentype)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_STRENGTHEN);
		gSPacketIn.WriteByte((byte)opentype);
		gSPacketIn.WriteInt(EquipItemId);
		gSPacketIn.WriteInt(PropItemId);
		gSPacketIn.WriteInt(buaId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendChangZoneRequestOpen()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(16);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendEncounterGetAward(int Type, int Level)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(38);
		gSPacketIn.WriteInt(Type);
		gSPacketIn.WriteInt(Level);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGotoZone(int ID)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(17);
		gSPacketIn.WriteInt(ID);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendOpenCapsun()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(22);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendLeaveFromDead()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(23);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Uses the CHAR_ITEM packet type, not NPC_INTERACT, even though SendActiveGetAwardRequestOpen
	/// opens the same feature through an NPC packet.
	/// </summary>
	public void SendActiveGetAward(int activeID, int rowIndex)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_AWARD_GET_ITEM);
		gSPacketIn.WriteInt(activeID);
		gSPacketIn.WriteInt(rowIndex);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Public chat, world chat and private chat differ only in sub-code (4, 7 and 5). The private
	/// form places the target player id before the text.
	/// </summary>
	public void SendPlayerChat(string mes)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(4);
		gSPacketIn.WriteString(mes);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendWorldChat(string mes)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(7);
		gSPacketIn.WriteString(mes);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendPrivateChat(int ToPlayerId, string mes)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(5);
		gSPacketIn.WriteInt(ToPlayerId);
		gSPacketIn.WriteString(mes);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Sent under CHAR_ITEM with sub-code 12. The same number means something else under CHARACTER
	/// (SendLoadCharDone) and GUILD (SendGuildLeave), because each packet type has its own sub-code
	/// space.
	/// </summary>
	public void SendChangeDiscipleName(int slot, string Name)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte(12);
		gSPacketIn.WriteInt(slot);
		gSPacketIn.WriteString(Name);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Layout: NPC id from LotteryManager, index, buy type, then a count followed by that many
	/// ints. A null list throws at numbers.Count before anything is sent, and an empty list sends a
	/// count of zero with no entries.
	/// </summary>
	public void SendEventLotteryBuy(List<int> numbers, int buytype, int Index)
	{
		GSPacketIn zPackage = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		zPackage.WriteByte((byte)NpcInteractPacketType.EVENT_LOTTERY_BUY);
		zPackage.WriteInt(LotteryManager.Instance.NpcId);
		zPackage.WriteInt(Index);
		zPackage.WriteInt(buytype);
		zPackage.WriteInt(numbers.Count);
		numbers.ForEach(delegate(int x)
		{
			zPackage.WriteInt(x);
		});
		SocketMgr.Socket.LoginServer.SendTCP(zPackage);
	}

	public void SendGetListGuild(string key = "")
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(0);
		gSPacketIn.WriteString(key);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendCreateGuild(string guildName, int icon)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(1);
		gSPacketIn.WriteString(guildName);
		gSPacketIn.WriteInt(icon);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendChatGuild(string text)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(3);
		gSPacketIn.WriteString(text);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The invite target is whichever character Character.Instance.CharInteract currently points
	/// to, so that interaction target must be set before this call.
	/// </summary>
	public void SendGuildInvite()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(4);
		gSPacketIn.WriteInt(Character.Instance.CharInteract.Id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Answers the invite whose id was stored in GuildMgr.Instance.Invite_Id, so it only makes
	/// sense after such an invite has been recorded there.
	/// </summary>
	public void SendInviteGuildAccept()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(5);
		gSPacketIn.WriteInt(GuildMgr.Instance.Invite_Id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildRequestJoin(int id)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(7);
		gSPacketIn.WriteInt(id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildGetListPlayerGuest(int id)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(8);
		gSPacketIn.WriteInt(id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildGetListPlayer()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(9);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildAcceptRequestJoin(int id, bool status)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(6);
		gSPacketIn.WriteInt(id);
		gSPacketIn.WriteBoolean(status);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Writes Character.Instance.Guild_IdGuild as its only payload. No id is taken from the caller.
	/// </summary>
	public void SendGuildKick()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(11);
		gSPacketIn.WriteInt(Character.Instance.Guild_IdGuild);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildLeave()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(12);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Sends GuildMgr.Instance.currentClickGuildPlayerID together with the requested level.
	/// </summary>
	public void SendGuildUpgrade(int lv)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(10);
		gSPacketIn.WriteInt(GuildMgr.Instance.currentClickGuildPlayerID);
		gSPacketIn.WriteInt(lv);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The int count is widened to a double before writing, which is exact for every int, so the
	/// receiver must read a double here, not an int.
	/// </summary>
	public void SendGuildDonate(int count)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(13);
		gSPacketIn.WriteDouble(count);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildUpLv()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(15);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildGetDailyAward()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(16);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildUnlockMap(int id)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(19);
		gSPacketIn.WriteInt(id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildOpenMap(int id)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(21);
		gSPacketIn.WriteInt(id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGuildEnterMap(int id)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.GUILD);
		gSPacketIn.WriteByte(22);
		gSPacketIn.WriteInt(id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendRequestAddFriend(int ToPlayerId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.FRIEND);
		gSPacketIn.WriteByte(0);
		gSPacketIn.WriteInt(ToPlayerId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendDeleteFriend(int ToPlayerId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.FRIEND);
		gSPacketIn.WriteByte(1);
		gSPacketIn.WriteInt(ToPlayerId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The NPC_INTERACT methods name their sub-codes through NpcInteractPacketType. The magic-tree
	/// ones below carry no payload at all.
	/// </summary>
	public void SendNpcTalk(int npcId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.TALK);
		gSPacketIn.WriteInt(npcId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendMagicTreeGet()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.MAGIC_TREE_GET);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendMagicTreeFast()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.MAGIC_TREE_FAST);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendMagicTreeUpGrade()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.MAGIC_TREE_UPGRADE);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendMagicTreeUpGradeFast()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.MAGIC_TREE_UPGRADE_FAST);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendMagicTreeUpGradeCancel()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.MAGIC_TREE_UPGRADE_CANCEL);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendShopRequestOpen(int NpcId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.SHOP_REQUEST_OPEN);
		gSPacketIn.WriteInt(NpcId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Shop requests read the NPC id, and for buying also the tab index, from ShopManager.Instance,
	/// so the shop must have been opened and its state stored before a buy or sell is sent.
	/// </summary>
	public void SendShopBuyItem(int id, bool BuyGemLock)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.SHOP_BUY_ITEM);
		gSPacketIn.WriteInt(ShopManager.Instance.NpcId);
		gSPacketIn.WriteInt(ShopManager.Instance.TabIndex);
		gSPacketIn.WriteInt(id);
		gSPacketIn.WriteBoolean(BuyGemLock);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendShopSellItem(int id)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.Shop_SELL_ITEM);
		gSPacketIn.WriteInt(ShopManager.Instance.NpcId);
		gSPacketIn.WriteInt(id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The limit and gacha open and confirm requests reuse ShopManager.Instance.NpcId as the NPC
	/// id, then add a string type or code where the message needs one.
	/// </summary>
	public void SendLimitPowersCharacterOpen(string Type)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.LIMIT_REQUEST_OPEN);
		gSPacketIn.WriteInt(ShopManager.Instance.NpcId);
		gSPacketIn.WriteString(Type);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendLimitPowersCharacterOpenComfirm(string code)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.LIMIT_REQUEST_OPEN_COMFIRM);
		gSPacketIn.WriteInt(ShopManager.Instance.NpcId);
		gSPacketIn.WriteString(code);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGachaRequestOpen()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.GACHA_REQUEST_OPEN);
		gSPacketIn.WriteInt(ShopManager.Instance.NpcId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGachaRequestOpenComfirm(string code)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.GACHA_REQUEST_OPEN_COMFIRM);
		gSPacketIn.WriteInt(ShopManager.Instance.NpcId);
		gSPacketIn.WriteString(code);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void Send_SELECT_SKILL(int Cskill)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.SELECT_SKILL);
		gSPacketIn.WriteInt(Cskill);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendAttack_Mob(int MobId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.ATTACK_MOB);
		gSPacketIn.WriteInt(MobId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendAttack_Player(int Id)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.ATTACK_PLAYER);
		gSPacketIn.WriteInt(Id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// idMob defaults to -99 when the caller omits it, and that value is sent as is.
	/// </summary>
	public void SendSkillNotFocus(int status, int idMob = -99)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.SKILL_NOT_FOCUS);
		gSPacketIn.WriteInt(status);
		gSPacketIn.WriteInt(idMob);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void FinishLoadMap()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.FINISH_LOADMAP);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Mob positions are rounded to four decimals, finer than the two used for the character, so
	/// 1.23456 is sent as about 1.2346.
	/// </summary>
	public void SendSyncPosMob(int MobId, float X, float Y)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAP);
		gSPacketIn.WriteByte((byte)MapPacketType.SYNCPOS);
		gSPacketIn.WriteInt(MobId);
		gSPacketIn.WriteFloat((float)Math.Round(X, 4));
		gSPacketIn.WriteFloat((float)Math.Round(Y, 4));
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Sends the clicked NPC id together with the tab currently stored in
	/// TradeItemManager.Instance.
	/// </summary>
	public void SendTradeRequestOpen(int NpcId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.TRADE_REQUEST_OPEN);
		gSPacketIn.WriteInt(NpcId);
		gSPacketIn.WriteInt(TradeItemManager.Instance.TabIndex);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendEventRequestOpen(int NpcId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.EVENT_REQUEST_OPEN);
		gSPacketIn.WriteInt(NpcId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendEventLotteryRequestOpen(int NpcId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.EVENT_LOTTERY_REQUEST_OPEN);
		gSPacketIn.WriteInt(NpcId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendActiveGetAwardRequestOpen(int NpcId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.NPC_INTERACT);
		gSPacketIn.WriteByte((byte)NpcInteractPacketType.AWARD_GET_REQUEST_OPEN);
		gSPacketIn.WriteInt(NpcId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Exchange flow: the request names a character id, and acceptance names the current
	/// interaction target. Cancel, lock and finish all identify the session by the Guid in
	/// Character.Instance.CharInteract.ExchangeId, so they depend on that Guid being set for the
	/// active exchange.
	/// </summary>
	public void SendRequestExchange(int CharId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.EXCHANGE);
		gSPacketIn.WriteByte(0);
		gSPacketIn.WriteInt(CharId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendExchangeAccept()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.EXCHANGE);
		gSPacketIn.WriteByte(1);
		gSPacketIn.WriteInt(Character.Instance.CharInteract.Id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendExchangeCancel()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.EXCHANGE);
		gSPacketIn.WriteByte(2);
		gSPacketIn.WriteGuid(Character.Instance.CharInteract.ExchangeId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Layout: session Guid, gold, item count, then each item id in list order. An empty list sends
	/// a count of zero, and a null list throws before the send.
	/// </summary>
	public void SendExchangeLock(int Gold, List<int> itemsId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.EXCHANGE);
		gSPacketIn.WriteByte(3);
		gSPacketIn.WriteGuid(Character.Instance.CharInteract.ExchangeId);
		gSPacketIn.WriteInt(Gold);
		gSPacketIn.WriteInt(itemsId.Count);
		for (int i = 0; i < itemsId.Count; i++)
		{
			gSPacketIn.WriteInt(itemsId[i]);
		}
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendExchangeFinish()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.EXCHANGE);
		gSPacketIn.WriteByte(4);
		gSPacketIn.WriteGuid(Character.Instance.CharInteract.ExchangeId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGetMailDetail(int MailId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.DETAIL);
		gSPacketIn.WriteInt(MailId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Sends only the sub-code. No mail id is included, unlike the overloads that follow.
	/// </summary>
	public void SendGetAttach()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.GET_ATTACH);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The two SendGetAllAttach overloads use different sub-codes. The single-id form sends one
	/// mail id, while the list form also sends MailManager.Instance.CurrentPage ahead of the
	/// length-prefixed id list.
	/// </summary>
	public void SendGetAllAttach(int MailId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.GET_ALL_ATTACH);
		gSPacketIn.WriteInt(MailId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGetAllAttach(List<int> MailIds)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.LIST_GET_ALL_ATTACH);
		gSPacketIn.WriteInt(MailManager.Instance.CurrentPage);
		gSPacketIn.WriteInt(MailIds.Count);
		for (int i = 0; i < MailIds.Count; i++)
		{
			gSPacketIn.WriteInt(MailIds[i]);
		}
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendDeleteListMail(List<int> MailIds)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.LIST_DELETE);
		gSPacketIn.WriteInt(MailIds.Count);
		for (int i = 0; i < MailIds.Count; i++)
		{
			gSPacketIn.WriteInt(MailIds[i]);
		}
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendGetGoldGem(int MailId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.GET_GOLD_GEM);
		gSPacketIn.WriteInt(MailId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendDeleteMail(int MailId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.DELETE);
		gSPacketIn.WriteInt(MailId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Requests the page stored in MailManager.Instance.CurrentPage, so the caller updates that
	/// value before calling.
	/// </summary>
	public void SendMailChangePage()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.MAIL);
		gSPacketIn.WriteByte((byte)MailPacketType.PAGGING);
		gSPacketIn.WriteInt(MailManager.Instance.CurrentPage);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The quest giver is taken from Character.Instance.SelectedNpcId, not from a parameter.
	/// </summary>
	public void SendQuestAdd()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.QUEST);
		gSPacketIn.WriteByte((byte)QuestPacketType.ADD);
		gSPacketIn.WriteInt(Character.Instance.SelectedNpcId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendLoadCharDone()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(12);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendRequestPVP(int CharId)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(26);
		gSPacketIn.WriteInt(CharId);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendPVPAccept()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(27);
		gSPacketIn.WriteInt(Character.Instance.CharInteract.Id);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendAuto()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(32);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void CallDisciple(string Type)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHARACTER);
		gSPacketIn.WriteByte(29);
		gSPacketIn.WriteString(Type);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Takes object and casts it to SkillUpgradeInfo. An argument of another type throws
	/// InvalidCastException, and null throws once its fields are read, in both cases before
	/// anything is sent. The type is sent as a byte and the value as an int.
	/// </summary>
	public void SendSkillUPgrade(object obj)
	{
		SkillUpgradeInfo skillUpgradeInfo = (SkillUpgradeInfo)obj;
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.SKILL);
		gSPacketIn.WriteByte((byte)SkillPacketType.UPGRADE);
		gSPacketIn.WriteByte((byte)skillUpgradeInfo.type);
		gSPacketIn.WriteInt(skillUpgradeInfo.value);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendSkillSpecialLearn()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.SKILL);
		gSPacketIn.WriteByte((byte)SkillPacketType.SKILL_SPECIAL_LEARN);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Writes the skill id and the shortcut slot index from the given info object, in that order.
	/// </summary>
	public void SendSkillSetShortcut(SkillShortCutInfo skillShortCutInfo)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.SKILL);
		gSPacketIn.WriteByte((byte)SkillPacketType.SHORTCUT);
		gSPacketIn.WriteInt(skillShortCutInfo.SkillId);
		gSPacketIn.WriteInt(skillShortCutInfo.SelectIndex);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	public void SendTradeTabOpen()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.TRADE_ITEM);
		gSPacketIn.WriteByte((byte)TradeItemPacketType.LIST);
		gSPacketIn.WriteInt(TradeItemManager.Instance.TabIndex);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// The item place comes from TradeItemManager.Instance.Item and the tab from TabIndex. The
	/// price is written unrounded, unlike the positions sent by the map methods.
	/// </summary>
	public void SendTradeAddItem(float price)
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.TRADE_ITEM);
		gSPacketIn.WriteByte((byte)TradeItemPacketType.ADD_ITEM);
		gSPacketIn.WriteInt(TradeItemManager.Instance.TabIndex);
		gSPacketIn.WriteInt(TradeItemManager.Instance.Item.Place);
		gSPacketIn.WriteFloat(price);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Identifies the listing through TradeItemManager.Instance.ItemRemove, sending its id and its
	/// own tab index rather than the manager's current tab.
	/// </summary>
	public void SendTradeRemoveItem()
	{
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.TRADE_ITEM);
		gSPacketIn.WriteByte((byte)TradeItemPacketType.REMOVE_ITEM);
		gSPacketIn.WriteInt(TradeItemManager.Instance.ItemRemove.Id);
		gSPacketIn.WriteInt(TradeItemManager.Instance.ItemRemove.TabIndex);
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}

	/// <summary>
	/// Keeps only slots that hold an item whose Place is not -1. For example, five slots with two
	/// empty and one at place -1 leave two. The count 2 is written, followed by those two places.
	/// </summary>
	public void SendFusionStart(int FusionID, List<BaseSlot> slots)
	{
		slots = slots.Where((BaseSlot s) => s.CharItem != null && s.CharItem.Place != -1).ToList();
		GSPacketIn gSPacketIn = new GSPacketIn((int)ePacketType.CHAR_ITEM);
		gSPacketIn.WriteByte((byte)ItemPacketType.CHAR_ITEM_FUSION_START);
		gSPacketIn.WriteInt(FusionID);
		gSPacketIn.WriteInt(slots.Count);
		foreach (BaseSlot slot in slots)
		{
			// The filter above already dropped null items, so every remaining slot writes one
			// place and the count written earlier matches the number of entries that follow.
			if (slot.CharItem != null)
			{
				gSPacketIn.WriteInt(slot.CharItem.Place);
			}
		}
		SocketMgr.Socket.LoginServer.SendTCP(gSPacketIn);
	}
}
