/*
 * Drives the client through the gift-code list, the daily sign-in window and the active-award rows
 * by clicking scene paths. Each test checks both the text lines shown and the packets sent back.
 * Each test starts in the map through ZoneTests.InMap and feeds server data. It then waits with
 * Until for the rows to render before asserting on Show. Packet fields are read in the same order
 * the client wrote them.
 */
using Game.Base.Packets;
using Xunit;

public class AwardTests
{
    private const string Codes = "GameCanvas/Inventory/Left/GiftCodes/";
    private const string Code = "GameCanvas/Inventory/Right/GiftCodeDetail/";
    private const string Days = "GameCanvas/Encounter/Window/Days/";

    [Fact]
    public void TheGiftCodesListAndDetailClaimOrSendTheTypedCode()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Run("click GameCanvas/GiftCodeButton");
            // Waiting for the label of row [1] means both rows exist before row [0] is checked.
            client.Until(() => client.Shows(Codes + "Codes/GiftCodeRow(Clone)[1]/Label: Code sự kiện"));
            Assert.Contains(Codes + "Codes/GiftCodeRow(Clone)[0]/Time: Kết thúc: 31-01-2027", client.Show());

            client.Run("click " + Codes + "Codes/GiftCodeRow(Clone)[0]");
            client.Until(() => client.Shows(Code + "Rewards/RewardSlot(Clone)[0]/icon: (image item_2)"));
            Assert.Contains(Code + "Content: <color=#532905>Đậu thần<size=10> x10</size></color>", client.Show());
            client.Run("click " + Code + "Claim");
            GSPacketIn claim = client.Next(0, 18);
            // Claiming the listed row sends an int and an empty string. The typed code below sends
            // a different int with the text.
            Assert.Equal(new object[] { 1, "" }, new object[] { claim.ReadInt(), claim.ReadString() });

            client.Run("click " + Codes + "Codes/GiftCodeRow(Clone)[1]");
            client.Run("click " + Code + "Input");
            client.Until(() => client.Shows("GameCanvas/ChatBox/Box/Title: Nhập code"));
            // The first Send goes out while the input is still empty. The packet received after
            // the typed Send must carry the typed code, so this empty Send may produce no packet.
            client.Run("click GameCanvas/ChatBox/Box/Send");
            client.Run("type GameCanvas/ChatBox/Box/Input TET2027");
            client.Run("click GameCanvas/ChatBox/Box/Send");
            GSPacketIn typed = client.Received();
            // Array elements are evaluated left to right, so the reads follow the packet's field
            // order: the byte 18, then the int 2, then the string.
            Assert.Equal(new object[] { 0, (byte)18, 2, "TET2027" }, new object[] { typed.Code, typed.ReadByte(), typed.ReadInt(), typed.ReadString() });
        }
    }

    [Fact]
    public void TheSignInShowsADayARowWithItsRewardsAndClaimsTheOpenDay()
    {
        using (Client client = ZoneTests.InMap())
        {
            // The JSON marks only level 1 as signed. Level 2 has two rewards, so row [1] slot [1]
            // shows the second reward, TemplateID 1 with Quantity 1, as "Count: 1".
            client.Message(119, 1, 1, "[{\"Level\":1,\"TimeGift\":\"2026-01-01T08:00:00\",\"Check\":true}]",
                "[{\"Level\":1,\"Reward\":[{\"TemplateID\":2,\"Quantity\":2}]},{\"Level\":2,\"Reward\":[{\"TemplateID\":2,\"Quantity\":3},"
                + "{\"TemplateID\":1,\"Quantity\":1}]},{\"Level\":3,\"Reward\":[{\"TemplateID\":2,\"Quantity\":5}]}]");
            client.Until(() => client.Shows("GameCanvas/Encounter/Window/Signed: Đã điểm danh: 1 ngày"));
            Assert.Contains(Days + "DayRow(Clone)[0]/Get/Text: Đã nhận", client.Show());
            Assert.Contains(Days + "DayRow(Clone)[1]/Rewards/RewardSlot(Clone)[1]/Count: 1", client.Show());
            Assert.Contains(Days + "DayRow(Clone)[2]/Get/Text: Chưa nhận", client.Show());

            // Row [2] is clicked first but is not yet open. The packet received next is row [1]'s
            // claim, so the click on the closed day sends nothing.
            client.Run("click " + Days + "DayRow(Clone)[2]/Get");
            client.Run("click " + Days + "DayRow(Clone)[1]/Get");
            GSPacketIn claim = client.Received();
            Assert.Equal(new[] { 0, 38, 1, 2 }, new[] { claim.Code, claim.ReadByte(), claim.ReadInt(), claim.ReadInt() });
            Assert.Contains(Days + "DayRow(Clone)[1]/Get/Text: Đã nhận", client.Show());

            client.Run("click " + Days + "DayRow(Clone)[1]/Rewards/RewardSlot(Clone)[1]");
            Assert.Contains(client.Show(), line => line.StartsWith("GameCanvas/Encounter/Window/Popup(Clone)/Content: Áo vải"));
        }
    }

    [Fact]
    public void AnActiveAwardRowIsClaimedOnceTheBagHoldsWhatItAsks()
    {
        using (Client client = ZoneTests.InMap())
        {
            // Places five of template 2 in the bag. The rows below then read "5/3" for template 2,
            // which is enough, and "0/2" for template 1, which is none.
            InventoryTests.Items(client, 0, 20, new[] { 102, 2, 5, 11, 0, 0 });
            client.Reply(ePacketType.NPC_INTERACT, (byte)NpcInteractPacketType.AWARD_GET_OPEN, 1,
                Client.Json("[{\"TemplateID\":2,\"Count\":3},{\"TemplateID\":1,\"Count\":2}]"));
            client.Until(() => client.Shows("GameCanvas/Active/Window/Rows/ActiveRow(Clone)[1]/Text: Áo vải 0/2"));
            Assert.Contains("GameCanvas/Active/Window/Rows/ActiveRow(Clone)[0]/Text: Đậu thần 5/3", client.Show());

            // Row [1] asks for more than the bag holds and is clicked first. The packet received
            // next comes from row [0], so the unmet row sends nothing.
            client.Run("click GameCanvas/Active/Window/Rows/ActiveRow(Clone)[1]/Get");
            client.Run("click GameCanvas/Active/Window/Rows/ActiveRow(Clone)[0]/Get");
            GSPacketIn claim = client.Received();
            Assert.Equal(new[] { 4, 6, 1, 0 }, new[] { claim.Code, claim.ReadByte(), claim.ReadInt(), claim.ReadInt() });

            // With the bag cut to two, the same row re-renders as "2/3", so the rows follow later
            // bag updates.
            InventoryTests.Items(client, 0, 20, new[] { 102, 2, 2, 11, 0, 0 });
            client.Until(() => client.Shows("GameCanvas/Active/Window/Rows/ActiveRow(Clone)[0]/Text: Đậu thần 2/3"));
        }
    }
}
