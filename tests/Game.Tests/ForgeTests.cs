/*
 * Tests the fusion, strengthen and hole panels that the server opens. Items move from the bag into
 * the panel slots through item buttons and go back when cancelled. Each test checks the packet
 * that Start builds from the filled slots. WithPanel fills the bag and opens and slides in the
 * panel before each test acts.
 */
using Game.Base.Packets;
using Xunit;

public class ForgeTests
{
    private const string Right = "GameCanvas/Inventory/Right/MainBagRight/";
    private const string Bag = Right + "Scroll/Content/";

    // In the map with a shirt (place 10) and five beans (place 11) in the bag, and a panel that the
    // server opens (CHARACTER 45 or 46), slid in.
    private static Client WithPanel(byte type, object value, string panel)
    {
        Client client = ZoneTests.InMap();
        InventoryTests.Items(client, 0, 20, new[] { 101, 1, 1, 10, 0, 0 }, new[] { 102, 2, 5, 11, 1, 0 });
        // Waiting for the bean count of 5 makes sure the bag is loaded before the panel opens.
        client.Until(() => client.Shows("GameCanvas/HealthButton/Text: 5"));
        client.Reply(ePacketType.CHARACTER, type, value);
        // The Start label appearing marks the panel as built, and the ten frames let it finish
        // sliding in.
        client.Until(() => client.Show().Exists(line => line.StartsWith(panel + "Start/Text: ")));
        client.Frames(10);
        return client;
    }

    [Fact]
    public void TheFusionPanelTakesItemsOutOfTheBagGivesThemBackAndStartsWithThem()
    {
        const string Fusion = "GameCanvas/Inventory/Left/Fusion/";
        using (Client client = WithPanel(46, 7, Fusion))
        {
            // With no item the start sends nothing.
            client.Run("click " + Fusion + "Start");
            foreach (string place in new[] { "10_10", "11_11" })
            {
                Assert.Equal(new[] { "Dung luyện" }, InventoryTests.Buttons(client, Bag + "MAINBAG_RIGHT_" + place, Right));
                client.Run("click " + Right + "Button(Clone)");
            }
            client.Until(() => client.Shows(Fusion + "Slots/Fusion_1/TxtName: Đậu thần "));
            // Once both items are moved, place 11 of the bag no longer shows a name.
            Assert.DoesNotContain(client.Show(), line => line.StartsWith(Bag + "MAINBAG_RIGHT_11_11/TxtName"));

            Assert.Equal(new[] { "Huỷ" }, InventoryTests.Buttons(client, Fusion + "Slots/Fusion_0", Fusion));
            client.Run("click " + Fusion + "Button(Clone)");
            // Cancelling slot 0 puts the shirt back in the bag, and the beans move up from slot 1
            // to slot 0.
            client.Until(() => client.Shows(Bag + "MAINBAG_RIGHT_10_10/TxtName: Áo vải "));
            Assert.Contains(Fusion + "Slots/Fusion_0/TxtName: Đậu thần ", client.Show());

            client.Run("click " + Fusion + "Start");
            GSPacketIn start = client.Received();
            // Start sends 7, the value the panel was opened with, then 1 as the number of items,
            // then 11 as the beans' place.
            Assert.Equal(new[] { 4, 9, 7, 1, 11 }, new[] { start.Code, start.ReadByte(), start.ReadInt(), start.ReadInt(), start.ReadInt() });

            client.Reply(ePacketType.CHAR_ITEM, (byte)ItemPacketType.CHAR_ITEM_FUSION_RESULT);
            // The fusion result clears the slots.
            client.Until(() => !client.Shows(Fusion + "Slots/Fusion_0/TxtName: Đậu thần "));
        }
    }

    [Fact]
    public void StrengthenTakesTheEquipmentAndAStoneAndTheHolePanelOnlyEquipment()
    {
        const string Strengthen = "GameCanvas/Inventory/Left/Strengthen/";
        const string Hole = "GameCanvas/Inventory/Left/Hole/";
        using (Client client = WithPanel(45, (sbyte)StrengthenManager.StrengThenBagOpenType.STRENGTHEN, Strengthen))
        {
            // Without the equipment the start sends nothing, whatever else is in the slots.
            InventoryTests.Buttons(client, Bag + "MAINBAG_RIGHT_11_11", Right);
            client.Run("click " + Right + "Button(Clone)");
            client.Until(() => client.Shows(Strengthen + "Slots/STRENGTHEN_1/TxtName: Đậu thần "));
            client.Run("click " + Strengthen + "Start");
            Assert.Equal(new[] { "Cường hóa" }, InventoryTests.Buttons(client, Bag + "MAINBAG_RIGHT_10_10", Right));
            client.Run("click " + Right + "Button(Clone)");
            client.Until(() => client.Shows(Strengthen + "Slots/STRENGTHEN_0/TxtName: Áo vải "));

            client.Run("click " + Strengthen + "Start");
            GSPacketIn start = client.Received();
            // After the two bytes 4 and 0 come the first values of the shirt's and the beans' item
            // arrays, 101 and 102, and -1 marks the third slot as empty.
            Assert.Equal(new[] { 4, 4, 0, 101, 102, -1 }, new[] { start.Code, start.ReadByte(), start.ReadByte(), start.ReadInt(), start.ReadInt(), start.ReadInt() });

            Assert.Equal(new[] { "Hủy\nCường hóa" }, InventoryTests.Buttons(client, Strengthen + "Slots/STRENGTHEN_1", Strengthen));
            client.Run("click " + Strengthen + "Button(Clone)");
            client.Until(() => client.Shows(Bag + "MAINBAG_RIGHT_11_11/TxtName: Đậu thần "));

            // The hole panel opens empty, gives the shirt back and takes only equipment.
            client.Run("key Escape");
            client.Frames(10);
            client.Reply(ePacketType.CHARACTER, 45, (sbyte)StrengthenManager.StrengThenBagOpenType.HOLE);
            client.Until(() => client.Shows(Bag + "MAINBAG_RIGHT_10_10/TxtName: Áo vải "));
            client.Frames(10);
            // The beans get only the "Đóng" button, so the hole panel cannot take them.
            Assert.Equal(new[] { "Đóng" }, InventoryTests.Buttons(client, Bag + "MAINBAG_RIGHT_11_11", Right));
            client.Run("click " + Right + "Button(Clone)");
            Assert.Equal(new[] { "Đục lỗ" }, InventoryTests.Buttons(client, Bag + "MAINBAG_RIGHT_10_10", Right));
            client.Run("click " + Right + "Button(Clone)");
            client.Until(() => client.Shows(Hole + "Slots/STRENGTHEN_0/TxtName: Áo vải "));
            client.Run("click " + Hole + "Start");
            start = client.Next(4, 4);
            // The hole Start comes as Next(4, 4), the same code and first byte as the strengthen
            // Start. Its next byte is 1 instead of 0, the shirt is 101, and the two empty slots
            // are -1.
            Assert.Equal(new[] { 1, 101, -1, -1 }, new[] { start.ReadByte(), start.ReadInt(), start.ReadInt(), start.ReadInt() });
        }
    }
}
