/*
 * Shared inventory helpers, plus tests of the bag, the storage and item actions. Items encodes a
 * CHAR_ITEM frame, message 105, field by field; a later frame replaces the whole bag, so slots it
 * no longer lists are emptied. WithBags loads a bag and a storage and opens the bag. Buttons
 * clicks a slot and returns the popup's labels, and the guild and interaction tests use it too.
 * Outgoing item actions are matched by code 4 and a subtype.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Base.Packets;
using Xunit;

public class InventoryTests
{
    private const string Bag = "GameCanvas/Inventory/Left/MainBagLeft/";
    private const string Slots = Bag + "Bag/Scroll/Content/";

    // A bag frame (CHAR_ITEM): its type, size and items, each as id, template, count, place, bound,
    // strength and one option (id, value) or none.
    internal static void Items(Client client, sbyte bagType, int size, params int[][] items)
    {
        // The header is bag type, size and item count. Each item then follows as a fixed run of
        // fields, so the order here is the order the frame is read in.
        List<object> fields = new List<object> { bagType, size, items.Length };
        foreach (int[] item in items)
        {
            // The bag type is repeated for every item. The bound flag becomes a boolean, and two
            // zero doubles come before the strength.
            fields.AddRange(new object[] { item[0], item[1], (int)bagType, item[2], item[3], item[4] == 1, 0.0, 0.0, item[5] });
            // An eight-entry array adds an option count of 1, then the option id and value;
            // otherwise the count is 0. For example, {101,1,1,10,0,0,1,20} gives option 1 with
            // value 20, which the popup shows as HP +20.
            fields.AddRange(item.Length > 6 ? new object[] { 1, item[6], item[7] } : new object[] { 0 });
            fields.AddRange(new object[] { 0, 0.0, 0L, 0, 0 });
        }
        client.Message(105, fields.ToArray());
    }

    /// <summary>
    /// Sends an empty CHARACTER reply of the given type, such as 0 to answer the bag request or 40
    /// to open the storage.
    /// </summary>
    internal static void Reply(Client client, byte type)
    {
        client.Reply(ePacketType.CHARACTER, type);
    }

    private static void Key(Client client, string key)
    {
        client.Run("key " + key);
        // One frame lets the key take effect before the next step.
        client.Frames(1);
    }

    // In the map with an unbound shirt (HP +20) and five beans in the bag, a shirt (+2) in storage,
    // and the bag open on its tab.
    private static Client WithBags()
    {
        Client client = ZoneTests.InMap();
        Items(client, 0, 20, new[] { 101, 1, 1, 10, 0, 0, 1, 20 }, new[] { 102, 2, 5, 11, 1, 0 });
        // The storage is bag type 1, and its shirt has strength 2, shown as (+2).
        Items(client, 1, 10, new[] { 103, 1, 1, 0, 0, 2 });
        client.Until(() => client.Shows("GameCanvas/HealthButton/Text: 5"));
        Key(client, "F1");
        client.Next(0, 0);
        Reply(client, 0);
        client.Until(() => client.Shows(Bag + "BagTab/Text: Hành trang"));
        // The panel slides in for a few frames before it takes the keys.
        client.Frames(10);
        Key(client, "RightArrow");
        client.Until(() => client.Shows(Slots + "MAINBAG_10_10/TxtName: Áo vải "));
        return client;
    }

    // A click on a slot, and the labels of the popup's buttons under the panel.
    internal static List<string> Buttons(Client client, string slot, string panel = Bag)
    {
        client.Run("click " + slot);
        client.Frames(1);
        // Show(panel) lists the lines under the panel. Each button line starts with panel +
        // Button(Clone), and the label is whatever follows the first ": ". For example, a line
        // ending in Button(Clone)[0]/Text: X gives X.
        return client.Show(panel.TrimEnd('/')).Where(line => line.StartsWith(panel + "Button(Clone)")).Select(line => line.Substring(line.IndexOf(": ") + 2)).ToList();
    }

    [Fact]
    public void TheBagsShowTheirItemsAndALaterBagEmptiesTheSlotsItNoLongerHolds()
    {
        using (Client client = WithBags())
        {
            List<string> screen = client.Show();
            Assert.Contains(Slots + "MAINBAG_10_10/Icon: (image item_1)", screen);
            Assert.Contains(Slots + "MAINBAG_11_11/TxtName: Đậu thần ", screen);
            Assert.Contains(Slots + "MAINBAG_11_11/TxtCount: 5", screen);
            Assert.Contains(Slots + "MAINBAG_0/TxtTypeName: Áo", screen);

            // The new frame lists only the beans, now 3 of them. The shirt's slot loses its text
            // lines, and the health button follows to 3.
            Items(client, 0, 20, new[] { 102, 2, 3, 11, 1, 0 });
            client.Until(() => client.Shows(Slots + "MAINBAG_11_11/TxtCount: 3"));
            Assert.DoesNotContain(client.Show(), line => line.StartsWith(Slots + "MAINBAG_10_10/Txt"));
            Assert.Contains("GameCanvas/HealthButton/Text: 3", client.Show());
        }
    }

    [Fact]
    public void KeysSwitchTabsSelectASlotAndEscapeClosesOneLayerAtATime()
    {
        using (Client client = WithBags())
        {
            // Return before an arrow key selects anything does nothing.
            Key(client, "RightArrow");
            // From the bag tab, RightArrow switches to the skill tab.
            client.Until(() => client.Shows(Bag + "SkillTab: (image btnActive)"));
            Key(client, "Return");
            Key(client, "LeftArrow");
            client.Until(() => client.Shows(Bag + "BagTab: (image btnActive)"));
            Assert.Contains(Bag + "SkillTab: (image btn)", client.Show());
            Key(client, "Return");
            // Return on a tab with no slot selected must not log an exception.
            Assert.DoesNotContain("Exception", client.Errors);

            Key(client, "UpArrow");
            // UpArrow with nothing selected lands on slot 19 of the 20. Eleven DownArrows then
            // reach slot 10, where Return opens the shirt's popup.
            client.Until(() => client.Shows(Slots + "MAINBAG_19/bg_new: (image bg_place_active2)"));
            for (int i = 0; i < 11; i++)
            {
                Key(client, "DownArrow");
            }
            Key(client, "Return");
            client.Until(() => client.Show().Exists(line => line.StartsWith(Bag + "Popup(Clone)/Content: Áo vải")));

            // Escape closes the popup first and the bag only on the next press.
            Key(client, "Escape");
            client.Until(() => !client.Show().Exists(line => line.StartsWith(Bag + "Popup(Clone)")));
            Assert.Contains(Bag + "BagTab/Text: Hành trang", client.Show());
            Key(client, "Escape");
            client.Until(() => !client.Shows(Bag + "BagTab/Text: Hành trang"));

            client.Run("click GameCanvas/InventoryButton");
            // Opening the bag again through its button sends the bag request again.
            client.Next(0, 0);
        }
    }

    [Fact]
    public void EachSlotOffersTheButtonsOfItsBag()
    {
        using (Client client = WithBags())
        {
            // Equipment offers wear and drop; the beans offer split and drop.
            Assert.Equal(new[] { "Mặc vào", "Vứt bỏ" }, Buttons(client, Slots + "MAINBAG_10_10"));
            Assert.Contains(client.Show(), line => line.StartsWith(Bag + "Popup(Clone)/Content: Áo vải") && line.Contains("HP +20"));
            Key(client, "Escape");
            Assert.Equal(new[] { "Tách", "Vứt bỏ" }, Buttons(client, Slots + "MAINBAG_11_11"));
            Key(client, "Escape");

            // Reply type 40 opens the storage with the right-hand bag beside it.
            Reply(client, 40);
            client.Until(() => client.Shows("GameCanvas/Inventory/Left/Storage/Scroll/Content/STORAGEBAG_0_0/TxtName: Áo vải (+2)"));
            string right = "GameCanvas/Inventory/Right/MainBagRight/";
            Assert.Equal(new[] { "Cất vào" }, Buttons(client, right + "Scroll/Content/MAINBAG_RIGHT_10_10", right));
            client.Run("click " + right + "Button(Clone)");
            GSPacketIn move = client.Next(4, 2);
            // Both directions send type 2 with three ints: 0, 10, 0 for the bag shirt and 1, 0, 1
            // for the stored one.
            Assert.Equal(new[] { 0, 10, 0 }, new[] { move.ReadInt(), move.ReadInt(), move.ReadInt() });

            string storage = "GameCanvas/Inventory/Left/Storage/";
            Assert.Equal(new[] { "Lấy ra" }, Buttons(client, storage + "Scroll/Content/STORAGEBAG_0_0", storage));
            client.Run("click " + storage + "Button(Clone)");
            move = client.Next(4, 2);
            Assert.Equal(new[] { 1, 0, 1 }, new[] { move.ReadInt(), move.ReadInt(), move.ReadInt() });

            // Escape closes the storage and the right bag; the main bag stays.
            Key(client, "Escape");
            client.Until(() => !client.Show().Exists(line => line.StartsWith(storage)));
            Assert.Contains(Bag + "BagTab/Text: Hành trang", client.Show());
        }
    }

    [Fact]
    public void UsingUnboundEquipmentWarnsFirstAndDroppingAsks()
    {
        using (Client client = WithBags())
        {
            Buttons(client, Slots + "MAINBAG_10_10");
            client.Run("click " + Bag + "Button(Clone)[0]");
            // The first button on unbound equipment warns before use. Confirming sends type 0 with
            // bag 0 and place 10, and the drop below sends type 1 with 0 and 11.
            client.Until(() => client.Shows("Dialog/Panel/Message: Cảnh báo, Nếu sử dụng, vật phẩm sẽ khoá và không thể giao dịch?"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            GSPacketIn use = client.Next(4, 0);
            Assert.Equal(new[] { 0, 10 }, new[] { use.ReadInt(), use.ReadInt() });

            Buttons(client, Slots + "MAINBAG_11_11");
            client.Run("click " + Bag + "Button(Clone)[1]");
            client.Until(() => client.Shows("Dialog/Panel/Message: Cảnh báo, vật phẩm vứt đi sẽ bị mất và không thể nhặt lại, bạn vẫn muốn tiếp tục?"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            GSPacketIn drop = client.Next(4, 1);
            Assert.Equal(new[] { 0, 11 }, new[] { drop.ReadInt(), drop.ReadInt() });
        }
    }

    [Fact]
    public void SplitSendsTheTypedCountAndAnEmptyCountNothing()
    {
        using (Client client = WithBags())
        {
            Buttons(client, Slots + "MAINBAG_11_11");
            client.Run("click " + Bag + "Button(Clone)[0]");
            // Split turns the chat box into a count prompt. Send while the box is empty keeps it
            // open and sends nothing, so the packet that Received() returns comes from the typed
            // 2.
            client.Until(() => client.Shows("GameCanvas/ChatBox/Box/Input: [] (selected)"));
            client.Run("click GameCanvas/ChatBox/Box/Send");
            Assert.Contains("GameCanvas/ChatBox/Box/Title: Số lượng muốn tách", client.Show());
            client.Run("type GameCanvas/ChatBox/Box/Input 2");
            client.Run("click GameCanvas/ChatBox/Box/Send");
            GSPacketIn split = client.Received();
            // Code 4, type 8, then bag 0, place 11 and the count 2.
            Assert.Equal(new[] { 4, 8, 0, 11, 2 }, new[] { split.Code, split.ReadByte(), split.ReadInt(), split.ReadInt(), split.ReadInt() });
            Assert.DoesNotContain(client.Show(), line => line.StartsWith("GameCanvas/ChatBox/Box"));
        }
    }

    [Fact]
    public void SpaceUsesTheHealthItemOnlyWhileTheBagHasOne()
    {
        using (Client client = ZoneTests.InMap())
        {
            Items(client, 0, 20, new[] { 102, 2, 5, 11, 1, 0 });
            client.Until(() => client.Shows("GameCanvas/HealthButton/Text: 5"));
            Key(client, "Space");
            // While a health item is in the bag, Space sends type 3.
            client.Next(4, 3);

            Items(client, 0, 20);
            client.Until(() => client.Shows("GameCanvas/HealthButton/Text: 0"));
            // With the count at 0, Space must send nothing, so the next packet seen comes from
            // LeftArrow, code 7 type 2.
            Key(client, "Space");
            Key(client, "LeftArrow");
            GSPacketIn next = client.Received();
            Assert.Equal(new[] { 7, 2 }, new[] { next.Code, next.ReadByte() });
        }
    }
}
