/*
 * Drives the client through its guild tab and checks traffic in both directions. Canned GUILD
 * replies, built by Guild from a reply type and JSON, must turn into screen lines, and clicks must
 * send code 6 packets with the subtype given to client.Next. Every test starts from InTab, so the
 * same bag request and reply run before each case. Row popups are read through
 * InventoryTests.Buttons, which clicks a row and lists its labels; a later click then picks one
 * button by index.
 */
using Game.Base.Packets;
using Xunit;

public class GuildTests
{
    /// <summary>
    /// Tab and Maps are path prefixes of the lines that Show() returns, and tests add a child path
    /// to them. Renaming a scene object under them breaks every assertion that uses them.
    /// </summary>
    private const string Tab = "GameCanvas/Inventory/Left/MainBagLeft/Guild/";
    private const string Maps = "GameCanvas/Inventory/Left/GuildMaps/";
    /// <summary>
    /// The player's own guild, sent in a type 2 reply. Its two Users entries are the 2 in the
    /// status line's member count 2/10.
    /// </summary>
    private const string MyGuild = "{\"GuildId\":3,\"Name\":\"Hành Tinh Xanh\",\"Lv\":1,\"Rich\":1300,\"Power\":16600,"
        + "\"Users\":[{\"CharID\":1,\"Lv\":1},{\"CharID\":2,\"Lv\":3}]}";

    // A GUILD reply: its type and a JSON object.
    private static void Guild(Client client, byte type, string json)
    {
        // Client.Json turns the text into payload bytes. The type byte picks which part of the
        // guild UI is updated: 0 fills the list, 2 the own guild, 3 chat, 7 join requests, 8
        // guests, 9 members, 13 the donation log and 19 the guild maps.
        client.Reply(ePacketType.GUILD, type, Client.Json(json));
    }

    // In the map with the bag open on its guild tab.
    private static Client InTab()
    {
        Client client = ZoneTests.InMap();
        // F1 opens the bag, which sends a CHARACTER request with code 0 and type 0. Next must
        // consume it, and an empty type 0 reply must answer it before the tab label appears.
        client.Run("key F1");
        client.Next(0, 0);
        InventoryTests.Reply(client, 0);
        // Waiting for the tab's label makes sure the tab exists before the click that opens it.
        client.Until(() => client.Shows("GameCanvas/Inventory/Left/MainBagLeft/GuildTab/Text: Bang hội"));
        client.Run("click GameCanvas/Inventory/Left/MainBagLeft/GuildTab");
        return client;
    }

    [Fact]
    public void TheListShowsTheGuildsASearchSendsItsKeyAndARowOffersToJoinAndItsMembers()
    {
        using (Client client = InTab())
        {
            Guild(client, 0, "[{\"GuildId\":1,\"Name\":\"Rồng Thiêng\",\"Lv\":1,\"ChairmanName\":\"Goku\",\"Status\":12,\"Icon\":1},"
                + "{\"GuildId\":2,\"Name\":\"Tam Quái\",\"Lv\":1,\"ChairmanName\":\"Yamcha\",\"Status\":3,\"Icon\":2}]");
            // Waiting on the second row means both rows of the reply are built, so the first row's
            // chairman can be checked at once.
            client.Until(() => client.Shows(Tab + "List/Guilds/GuildRow(Clone)[1]/Name: Tam Quái"));
            Assert.Contains(Tab + "List/Guilds/GuildRow(Clone)[0]/ChairmanName: Goku", client.Show());
            client.Run("type " + Tab + "List/Search rồng");
            client.Run("click " + Tab + "List/SearchButton");
            // The search sends type 0, the same type as the list reply, carrying the typed key as
            // a string.
            Assert.Equal("rồng", client.Next(6, 0).ReadString());

            // The row popup's first button asks to join and sends type 7 with the row's GuildId 1.
            // GuestsButton then sends type 8 with the same Id.
            Assert.Equal(new[] { "Xin Gia Nhập", "Đóng" }, InventoryTests.Buttons(client, Tab + "List/Guilds/GuildRow(Clone)[0]", Tab));
            client.Run("click " + Tab + "Button(Clone)[0]");
            Assert.Equal(1, client.Next(6, 7).ReadInt());
            client.Run("click " + Tab + "List/GuestsButton");
            Assert.Equal(1, client.Next(6, 8).ReadInt());
            Guild(client, 8, "[{\"Id\":9,\"NickName\":\"Goku\",\"lv\":1,\"Power\":900000}]");
            // A Power of 900000 is shown shortened as 900K.
            client.Until(() => client.Shows(Tab + "List/Guests/GuestRow(Clone)/SucManh: Sức mạnh: 900K"));
        }
    }

    [Fact]
    public void CreatingSendsTheNameAndTheChosenFlagAndAnEmptyNameNothing()
    {
        using (Client client = InTab())
        {
            // This first Create click comes while the name is still empty and must send nothing.
            // That way Received() below sees only the packet of the second click.
            client.Run("click " + Tab + "List/Create");
            client.Run("click " + Tab + "List/Flags/Flag2");
            client.Run("type " + Tab + "List/Name Hành Tinh Xanh");
            client.Run("click " + Tab + "List/Create");
            GSPacketIn create = client.Received();
            // Received() returns the next packet of any code, so the code 6 is checked as well.
            // Flag2 becomes the trailing int 2.
            Assert.Equal(new object[] { 6, (byte)1, "Hành Tinh Xanh", 2 }, new object[] { create.Code, create.ReadByte(), create.ReadString(), create.ReadInt() });
        }
    }

    [Fact]
    public void TheGuildShowsOnTheSheetWithItsRowsAndItsButtonsSendTheirRequests()
    {
        using (Client client = InTab())
        {
            // Four replies arrive in order: the own guild, join requests, chat and the donation
            // log. The wait on the second log row ensures all four have been applied.
            Guild(client, 2, MyGuild);
            Guild(client, 7, "[{\"Id\":7,\"NickName\":\"Yamcha\",\"Content\":\"Cho mình vào\"}]");
            Guild(client, 3, "[{\"NickName\":\"Bulma\",\"Content\":\"Chào cả bang\",\"Lv\":3}]");
            Guild(client, 13, "[{\"NickName\":\"hero\",\"Donate\":1000},{\"NickName\":\"Bulma\",\"Donate\":300}]");
            client.Until(() => client.Shows(Tab + "Mine/Logs/LogRow(Clone)[1]/mes: Đóng góp 300 tài sản"));
            Assert.Contains("Game/Status/Info4/Info4_GuildName: Bang: Hành Tinh Xanh", client.Show());
            // Level 1 and the member count 2 come from MyGuild; 10 is the cap the client shows
            // next to the count.
            Assert.Contains("Game/Status/Info4/Info4_GuildLv: Cấp: 1.Thành viên: 2/10", client.Show());
            Assert.Contains(Tab + "Mine/Chat/ChatRow(Clone)/Mes: Chào cả bang", client.Show());
            // While the player is in a guild the create button is hidden. It returns once the
            // guild is cleared at the end of this test.
            Assert.DoesNotContain(Tab + "List/Create/Text: Tạo bang", client.Show());

            client.Run("click " + Tab + "Mine/Requests/RequestRow(Clone)/Accept");
            // Accept and Reject both send type 6 with the requester's Id 7, followed by true or
            // false.
            GSPacketIn answer = client.Next(6, 6);
            Assert.Equal(new object[] { 7, true }, new object[] { answer.ReadInt(), answer.ReadBoolean() });
            client.Run("click " + Tab + "Mine/Requests/RequestRow(Clone)/Reject");
            answer = client.Next(6, 6);
            Assert.Equal(new object[] { 7, false }, new object[] { answer.ReadInt(), answer.ReadBoolean() });

            // Non-numeric text must send nothing, so the packet that Received() returns is the 500
            // donation. It is sent under type 13 as a double.
            client.Run("type " + Tab + "Mine/Donate abc");
            client.Run("click " + Tab + "Mine/DonateButton");
            client.Run("type " + Tab + "Mine/Donate 500");
            client.Run("click " + Tab + "Mine/DonateButton");
            GSPacketIn donate = client.Received();
            Assert.Equal(new object[] { 6, (byte)13, 500.0 }, new object[] { donate.Code, donate.ReadByte(), donate.ReadDouble() });
            // Each sheet button is paired with its subtype: UpLevel 15, DailyAward 16, Leave 12.
            // The loop takes each packet by code and type and reads no payload.
            string[] buttons = { "UpLevel", "DailyAward", "Leave" };
            int[] sent = { 15, 16, 12 };
            for (int i = 0; i < buttons.Length; i++)
            {
                client.Run("click " + Tab + "Mine/" + buttons[i]);
                client.Next(6, sent[i]);
            }

            // A type 2 reply whose JSON is null means no guild. The status line goes back to the
            // not-joined text and the create button appears again.
            Guild(client, 2, "null");
            client.Until(() => client.Shows("Game/Status/Info4/Info4_GuildName: Bang: Chưa tham gia"));
            Assert.Contains(Tab + "List/Create/Text: Tạo bang", client.Show());
        }
    }

    [Fact]
    public void AMembersPopupOffersPromoteAndKickByRank()
    {
        using (Client client = InTab())
        {
            Guild(client, 2, MyGuild);
            client.Until(() => client.Shows(Tab + "Mine/MembersButton/Text: Thành viên"));
            client.Run("click " + Tab + "Mine/MembersButton");
            // MembersButton sends type 9. In the reply's rows, row 0 holds Bulma, who is the
            // reply's second entry.
            client.Next(6, 9);
            Guild(client, 9, "[{\"Id\":1,\"NickName\":\"hero\",\"lv\":1},{\"Id\":2,\"NickName\":\"Bulma\",\"lv\":3}]");
            client.Until(() => client.Shows(Tab + "Mine/Members/MemberRow(Clone)[0]/NickName: Bulma (Thành viên)"));

            // For this member the popup offers transfer, promote and kick. Promote, at index 1,
            // sends type 10 with two ints, both 2 here.
            Assert.Equal(new[] { "Nhường Bang", "Nâng Phó Bang", "Kích" }, InventoryTests.Buttons(client, Tab + "Mine/Members/MemberRow(Clone)[0]", Tab));
            client.Run("click " + Tab + "Button(Clone)[1]");
            GSPacketIn promote = client.Next(6, 10);
            Assert.Equal(new[] { 2, 2 }, new[] { promote.ReadInt(), promote.ReadInt() });
            // The popup is opened again before the kick at index 2, which sends type 11 with the
            // member Id 2.
            InventoryTests.Buttons(client, Tab + "Mine/Members/MemberRow(Clone)[0]", Tab);
            client.Run("click " + Tab + "Button(Clone)[2]");
            Assert.Equal(2, client.Next(6, 11).ReadInt());

            // Row 1 offers only the close button.
            Assert.Equal(new[] { "Đóng" }, InventoryTests.Buttons(client, Tab + "Mine/Members/MemberRow(Clone)[1]", Tab));
        }
    }

    [Fact]
    public void AnInvitationIsAcceptedAndEachGuildMapsButtonUnlocksOpensOrEnters()
    {
        using (Client client = InTab())
        {
            // The type 4 invitation carries guild Id 3, then 2, then the inviter's name. Accepting
            // the dialog sends type 5 with guild Id 3.
            client.Reply(ePacketType.GUILD, 4, 3, 2, "Bulma");
            client.Until(() => client.Shows("Dialog/Panel/Message: Bulma mời bạn vào bang"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            Assert.Equal(3, client.Next(6, 5).ReadInt());

            Guild(client, 19, "[{\"Id\":1,\"MapName\":\"Thung lũng\",\"Status\":2},{\"Id\":2,\"MapName\":\"Hang đá\",\"Status\":1},"
                + "{\"Id\":3,\"MapName\":\"Đỉnh núi\",\"Status\":0}]");
            // One frame passes so the type 19 reply is processed before the maps list is opened
            // directly through InventoryManager.
            client.Frames(1);
            InventoryManager.Instance.OpenGuildListMap(true);
            client.Until(() => client.Shows(Maps + "Maps/MapRow(Clone)[2]/Action/Text: Mở khóa"));
            Assert.Contains(Maps + "Maps/MapRow(Clone)[1]/Name_UnLock: Đã mở khóa", client.Show());
            // The rows have Status 2, 1 and 0, and their Action buttons send types 22, 21 and 19,
            // each with the map Id i + 1. Row 2, with Status 0, carries the unlock label.
            int[] sent = { 22, 21, 19 };
            for (int i = 0; i < 3; i++)
            {
                client.Run("click " + Maps + "Maps/MapRow(Clone)[" + i + "]/Action");
                Assert.Equal(i + 1, client.Next(6, sent[i]).ReadInt());
            }
        }
    }
}
