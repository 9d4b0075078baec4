/*
 * Tests the disciple panel from server data. The panel shows the status, the skills and the
 * disciple's bag. The tests also check dressing and undressing through the item buttons, the order
 * buttons, the rename item, and a fusion that adds and then removes a buff. WithDisciple loads the
 * disciple, its skills and both bags, and opens the panel for each test.
 */
using System.Linq;
using Game.Base.Packets;
using Xunit;

public class DiscipleTests
{
    private const string Panel = "GameCanvas/Inventory/Left/Disciple/";
    private const string Right = "GameCanvas/Inventory/Right/MainBagRight/";
    /// <summary>
    /// An Exp of 2000000 is shown as "Sức mạnh: 2Tr", and a Stattus of 0 is shown as the status "Đi
    /// theo".
    /// </summary>
    private const string Disciple = "{\"Id\":1001,\"Name\":\"Đệ tử\",\"X\":1.5,\"Y\":1,\"Exp\":2000000,\"HP\":80,\"HPFull\":100,\"Stattus\":0}";
    private const string Skills = "[{\"Id\":11,\"SkillId\":1,\"Point\":2,\"Template\":{\"id\":1,\"damInfo\":\"#% sức đánh\",\"iconId\":1,\"type\":1,\"manaUseType\":0}},"
        + "{\"Id\":12,\"SkillId\":19,\"Point\":1,\"Template\":{\"id\":19,\"iconId\":1,\"type\":3}}]";

    // In the map with the disciple (two skills, a shirt in its bag), a shirt and beans in the
    // character's bag, and the disciple's panel open.
    private static Client WithDisciple()
    {
        Client client = ZoneTests.InMap();
        client.Message(112, Client.Json(Disciple));
        client.Message(115, Client.Json(Skills), Client.Json(Disciple));
        InventoryTests.Items(client, 0, 20, new[] { 101, 1, 1, 10, 0, 0 }, new[] { 102, 2, 5, 11, 1, 0 });
        // The disciple's bag holds a single item at place 1, which is the DISCIPLE_1_1 slot
        // checked below.
        InventoryTests.Items(client, 4, 10, new[] { 104, 1, 1, 1, 0, 0 });
        client.Until(() => client.Shows("GameCanvas/DiscipleButton/Text: Đệ tử"));
        client.Run("click GameCanvas/DiscipleButton");
        // The panel slides in for a few frames before its state counts as open.
        client.Frames(10);
        return client;
    }

    [Fact]
    public void TheDiscipleShowsItsStatusAndSkillsIsDressedTakesOrdersAndIsRenamed()
    {
        using (Client client = WithDisciple())
        {
            Assert.Contains("World/Disciples/Đệ tử/Spine: (skeleton) at 1.5,1", client.Show());
            Assert.Contains(Panel + "Disciple_Info1_SucManh: Sức mạnh: 2Tr", client.Show());
            Assert.Contains(Panel + "Disciple_Info2_TrangThai: Trạng thái: Đi theo", client.Show());
            Assert.Contains(Panel + "Bag/Scroll/Content/DISCIPLE_1_1/TxtName: Áo vải ", client.Show());

            client.Run("click " + Panel + "SkillsTab");
            client.Until(() => client.Shows(Panel + "Skills/Rows/SkillSlot(Clone)[0]/Level: Lv.2"));
            Assert.Contains(Panel + "Skills/Rows/SkillSlot(Clone)[1]/SkillName: Khiên", client.Show());
            // Only two skills are sent, so slot [2] shows the text for an unlocked skill.
            Assert.Contains(Panel + "Skills/Rows/SkillSlot(Clone)[2]/Description: Đạt 10.000.000 sẽ mở khóa", client.Show());
            // Once the Skills tab is open, no line of the disciple's bag is shown.
            Assert.DoesNotContain(client.Show(), line => line.StartsWith(Panel + "Bag/"));

            Assert.Equal(new[] { "Mặc cho\nĐệ tử" }, InventoryTests.Buttons(client, Right + "Scroll/Content/MAINBAG_RIGHT_10_10", Right));
            client.Run("click " + Right + "Button(Clone)");
            GSPacketIn dress = client.Next(4, 2);
            // Dressing sends 0 and 10, which match the bag and place the shirt was given, followed
            // by ITEM_TO_SERVANT.
            Assert.Equal(new[] { 0, 10, MoveItemType.ITEM_TO_SERVANT }, new[] { dress.ReadInt(), dress.ReadInt(), dress.ReadInt() });
            client.Run("click " + Panel + "BagTab");
            Assert.Equal(new[] { "Tháo ra" }, InventoryTests.Buttons(client, Panel + "Bag/Scroll/Content/DISCIPLE_1_1", Panel));
            client.Run("click " + Panel + "Button(Clone)");
            GSPacketIn undress = client.Next(4, 2);
            Assert.Equal(new[] { 4, 1, MoveItemType.STORAGE_TO_BAG }, new[] { undress.ReadInt(), undress.ReadInt(), undress.ReadInt() });

            // Each order button sends its own name as the string, spelled exactly as listed here.
            foreach (string order in new[] { "Fowlow", "Protect", "Attack", "GoHome", "Join", "detached" })
            {
                client.Run("click " + Panel + order);
                Assert.Equal(order, client.Next(0, 29).ReadString());
            }
            // The test waits for the Join label to change before sending message 43. After the
            // button is clicked, that message shows as the status "Tấn công".
            client.Until(() => !client.Shows(Panel + "Join/Text: Hợp thể"));
            client.Message(43, 2);
            client.Run("click GameCanvas/DiscipleButton");
            client.Until(() => client.Shows(Panel + "Disciple_Info2_TrangThai: Trạng thái: Tấn công"));

            // The rename item at place 11: an empty name sends nothing and the input stays.
            client.Reply(ePacketType.CHARACTER, 44, 11);
            client.Until(() => client.Shows("GameCanvas/ChatBox/Box/Title: Tên mới của đệ tử"));
            client.Run("click GameCanvas/ChatBox/Box/Send");
            Assert.Contains("GameCanvas/ChatBox/Box/Title: Tên mới của đệ tử", client.Show());
            client.Run("type GameCanvas/ChatBox/Box/Input Tiểu Long");
            client.Run("click GameCanvas/ChatBox/Box/Send");
            // The rename carries the item's place, 11, ahead of the typed name.
            GSPacketIn rename = client.Next(4, 12);
            Assert.Equal(new object[] { 11, "Tiểu Long" }, new object[] { rename.ReadInt(), rename.ReadString() });
        }
    }

    [Fact]
    public void TheFusionWithTheDiscipleShowsItsBuffAndItsEndRemovesIt()
    {
        using (Client client = WithDisciple())
        {
            // The current time is written in the sortable "s" format and wrapped in quotes, so it
            // goes out as a JSON string.
            byte[] now = Client.Json("\"" + System.DateTime.Now.ToString("s") + "\"");
            client.Message(45, 4, 1, 600000, now);
            client.Until(() => client.Shows(Panel + "Join/Text: Huỷ hợp thể"));
            // Only the start of the buff's countdown text is matched, since the rest changes from
            // frame to frame.
            client.Until(() => client.Show().Exists(line => line.StartsWith("GameCanvas/Buffs/BuffSlot(Clone)/text: 00:")));

            // A character not in the zone changes nothing.
            client.Message(45, 0, 9, 0, now);
            client.Frames(2);
            Assert.Contains(Panel + "Join/Text: Huỷ hợp thể", client.Show());
            // The same message with 0 for character 1 ends the fusion. It also restores the Join
            // label and removes every buff slot.
            client.Message(45, 0, 1, 0, now);
            client.Until(() => client.Shows(Panel + "Join/Text: Hợp thể"));
            Assert.DoesNotContain(client.Show(), line => line.StartsWith("GameCanvas/Buffs/"));
        }
    }
}
