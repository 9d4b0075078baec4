/*
 * Drives the client through NPC conversations and NPC-run windows by feeding it server replies
 * over the test loopback and reading back what it shows and sends. Each test builds its own Client
 * through ZoneTests.InMap or WorldTests.InWorld, queues replies with Reply or Message, and waits
 * with Until for a shown line. It then acts with Run commands such as click, key or type. Requests
 * from the client are checked with Next, which skips unrelated frames, or with Received where the
 * very next frame must match, so a frame sent in between fails the test.
 */
using System;
using System.Threading;
using Game.Base.Packets;
using Xunit;

public class NpcServiceTests
{
    /// <summary>
    /// Path prefix of the lottery window's lines as Show returns them.
    /// </summary>
    private const string Lottery = "GameCanvas/Lottery/Window/";

    /// <summary>
    /// Builds an NPC_INTERACT TALK reply: NPC id, words, button count, then each button as a
    /// request code and its label. The count is half of menu, so menu must hold pairs; with 2, "Cửa
    /// hàng", 15, "Sức mạnh" the fields become 1, "Chào cháu", 2, 2, "Cửa hàng", 15, "Sức mạnh",
    /// with the ints written as four bytes.
    /// </summary>
    private static void Talk(Client client, int npc, string words, params object[] menu)
    {
        object[] fields = new object[menu.Length + 3];
        fields[0] = npc;
        fields[1] = words;
        fields[2] = menu.Length / 2;
        menu.CopyTo(fields, 3);
        client.Reply(ePacketType.NPC_INTERACT, (byte)NpcInteractPacketType.TALK, fields);
    }

    [Fact]
    public void AnNpcSaysItsWordsAndItsMenuButtonsSendTheirRequestsAndCodes()
    {
        using (Client client = ZoneTests.InMap())
        {
            Talk(client, 1, "Chào cháu", 2, "Cửa hàng", 15, "Sức mạnh");
            client.Until(() => client.Shows("World/Npcs/Ông Gohan/Canvas/Talk/Text: Chào cháu"));
            Assert.Contains("Dialog/Panel/Buttons/Button(Clone)[1]/Text: Sức mạnh", client.Show());
            // Clicking the first button must send frame code 9 whose first byte is that button's
            // request, 2, followed by the NPC id.
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            Assert.Equal(1, client.Next(9, 2).ReadInt());

            Talk(client, 1, "Chào cháu", 2, "Cửa hàng", 15, "Sức mạnh");
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)[1]/Text: Sức mạnh"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[1]");
            // The request 15 carries the NPC id and the button's label as well.
            GSPacketIn limit = client.Next(9, 15);
            Assert.Equal(new object[] { 1, "Sức mạnh" }, new object[] { limit.ReadInt(), limit.ReadString() });

            // The code the server asks for: none typed sends nothing.
            client.Reply(ePacketType.NPC_INTERACT, (byte)NpcInteractPacketType.LIMIT_REQUEST_OPEN);
            client.Until(() => client.Shows("GameCanvas/ChatBox/Box/Title: Mã mở giới hạn"));
            client.Run("click GameCanvas/ChatBox/Box/Send");
            client.Run("type GameCanvas/ChatBox/Box/Input MO1");
            client.Run("click GameCanvas/ChatBox/Box/Send");
            // Received rather than Next: the first frame after both clicks must be the code, which
            // shows that the Send with nothing typed sent no frame.
            GSPacketIn code = client.Received();
            Assert.Equal(new object[] { 9, (byte)16, 1, "MO1" }, new object[] { code.Code, code.ReadByte(), code.ReadInt(), code.ReadString() });
        }
    }

    [Fact]
    public void ReturnOnAMenuButtonSendsItsRequestAndNoTalkAfterIt()
    {
        using (Client client = ZoneTests.InMap())
        {
            // Tab picks Ông Gohan, and Return on the NPC sends the talk request 9/0 before any
            // menu exists.
            client.Run("key Tab");
            client.Until(() => client.Shows("GameCanvas/NameText: Ông Gohan"));
            client.Run("key Return");
            client.Next(9, 0);
            Talk(client, 1, "Chào cháu", 2, "Cửa hàng", 15, "Sức mạnh");
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)[1]/Text: Sức mạnh"));
            // RightArrow moves the menu selection to the second button, so Return sends its
            // request 15.
            client.Run("key RightArrow");
            client.Run("key Return");
            Assert.Equal(1, client.Next(9, 15).ReadInt());

            client.Frames(10);
            client.Run("key LeftArrow");
            // The first frame after the request must be LeftArrow's move, 7/2; a second 9/0 from
            // the menu's Return reaching the NPC would arrive first and fail this.
            GSPacketIn next = client.Received();
            Assert.Equal(new[] { 7, 2 }, new[] { next.Code, next.ReadByte() });
        }
    }

    [Fact]
    public void TheMagicTreeShowsItsBeansAndEachOfItsActionsSendsItsRequest()
    {
        using (Client client = WorldTests.InWorld())
        {
            WorldTests.Map(client, "Làng Aru");
            WorldTests.MapInfo(client, 5);
            client.Until(() => client.Shows("World/Npcs/Đậu thần/Name: Đậu thần"));
            // Each action code from 6 to 10 gets a one-button menu, so the button path has no
            // index, and Next(9, request) checks that the click sent exactly that code.
            for (int request = 6; request <= 10; request++)
            {
                Talk(client, 5, "Đậu thần", request, "Hành động");
                client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)/Text: Hành động"));
                client.Run("click Dialog/Panel/Buttons/Button(Clone)");
                client.Next(9, request);
            }
            Assert.Contains("World/Npcs/Đậu thần/Canvas/Tree/Line1: 3/5", client.Show());
        }
    }

    [Fact]
    public void TheLotteryListsResultsAndTicketsAndBuysThePickedNumbersAfterAConfirm()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Reply(ePacketType.NPC_INTERACT, (byte)NpcInteractPacketType.EVENT_LOTTERY_REQUEST_OPEN, 3, 2, 1000L, 5000L, 2, 1L, 5L);
            // The results and the player's tickets arrive as JSON byte arrays, which Reply writes
            // as an int length and the bytes.
            client.Reply(ePacketType.NPC_INTERACT, (byte)NpcInteractPacketType.EVENT_LOTTERY_LIST, Client.Json("[{\"Ky\":\"Kỳ 12\",\"KetQua\":\"3, 7\"},{\"Ky\":\"Kỳ 13\",\"KetQua\":\"1, 9\"}]"));
            client.Reply(ePacketType.NPC_INTERACT, (byte)NpcInteractPacketType.EVENT_LOTTERY_MYLOGS,
                Client.Json("[{\"Ky\":\"Kỳ 13\",\"SoMua\":\"1, 5\",\"Cuoc\":2000,\"Thang\":10000,\"Date\":\"2026-12-13T20:00:00\"}]"));
            // The win of 10000 shows with a dot between thousands, and the ticket's date is shown
            // day-month-year.
            client.Until(() => client.Shows(Lottery + "MyTickets/TicketRow(Clone)/Thang: 10.000"));
            Assert.Contains(Lottery + "Results/ResultRow(Clone)[1]/KetQua: 1, 9", client.Show());
            Assert.Contains(Lottery + "MyTickets/TicketRow(Clone)/Date: 13-12-2026", client.Show());

            // Buy0 with no number picked shows a warning instead of a confirm; Close dismisses it
            // before the picks.
            client.Run("click " + Lottery + "Buy0");
            Assert.Contains("Dialog/Panel/Message: Bạn chưa chọn số để mua", client.Show());
            client.Run("click Dialog/Panel/Close");
            client.Run("click " + Lottery + "Numbers/Num3");
            client.Run("click " + Lottery + "Numbers/Num7");
            client.Run("click " + Lottery + "Buy1");
            Assert.Contains("Dialog/Panel/Message: Bạn có chắc chắn muốn mua vé số 3,7\nGiá 10K vàng?", client.Show());
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            // The confirm's first button buys; the frame reads as six ints, the last three being
            // the count of picked numbers and the numbers 3 and 7.
            GSPacketIn buy = client.Next(9, 20);
            Assert.Equal(new[] { 3, 1, 0, 2, 3, 7 }, new[] { buy.ReadInt(), buy.ReadInt(), buy.ReadInt(), buy.ReadInt(), buy.ReadInt(), buy.ReadInt() });
        }
    }

    [Fact]
    public void TheRankButtonAsksForTheRankAndItsRowsShow()
    {
        using (Client client = ZoneTests.InMap())
        {
            // The rank button asks with frame 0/13; the rows come back in a MESSAGE reply with
            // command 110.
            client.Run("click GameCanvas/TopRankButton");
            client.Next(0, 13);
            // Only the first entry has Info, and row 2 still shows its place and name without it.
            client.Message(110, Client.Json("{\"Ranks\":[{\"Place\":1,\"Name\":\"Kakarot\",\"Level\":40,\"Info\":\"Sức mạnh: 12.000.000\"},"
                + "{\"Place\":2,\"Name\":\"Bulma\",\"Level\":35},{\"Place\":3,\"Name\":\"hero\",\"Level\":3}]}"));
            client.Until(() => client.Shows("GameCanvas/Inventory/Left/TopRank/Ranks/RankRow(Clone)[2]/Descrtiption: #3 hero"));
            Assert.Contains("GameCanvas/Inventory/Left/TopRank/Ranks/RankRow(Clone)[0]/lv: Lv.40", client.Show());
        }
    }

    [Fact]
    public void TheTitleInUseShowsOverTheHeadAndTheListUsesAnother()
    {
        using (Client client = ZoneTests.InMap())
        {
            Assert.Contains("World/Characters/hero/Spine/Canvas/HeadObject/Object_Title/TitleName: Chiến binh", client.Show());
            client.Run("click GameCanvas/TitleButton");
            client.Until(() => client.Shows("GameCanvas/Inventory/Left/Titles/Rows/TitleRow(Clone)[1]/Use/Text: Dùng"));
            // Row 0 holds the title in use, marked Đang dùng; clicking Use on row 1 sends 0/39
            // with the int 2.
            Assert.Contains("GameCanvas/Inventory/Left/Titles/Rows/TitleRow(Clone)[0]/Use/Text: Đang dùng", client.Show());
            client.Run("click GameCanvas/Inventory/Left/Titles/Rows/TitleRow(Clone)[1]/Use");
            Assert.Equal(2, client.Next(0, 39).ReadInt());
        }
    }

    [Fact]
    public void ABuffCountsDownAndGoesAtItsEnd()
    {
        using (Client client = ZoneTests.InMap())
        {
            // The shield of skill 19 lasts its animation's time at the character's speed: one second.
            client.Message(37, 1, 19, 1, 0, Client.Json("\"" + DateTime.Now.ToString("s") + "\""));
            client.Until(() => client.Show().Exists(line => line.StartsWith("GameCanvas/Buffs/BuffSlot(Clone)/text: 00:00:0")));
            // Sleeping 1.1 seconds passes the one-second span before Until waits for every Buffs
            // line to be gone.
            Thread.Sleep(1100);
            client.Until(() => !client.Show().Exists(line => line.StartsWith("GameCanvas/Buffs/")));
        }
    }
}
