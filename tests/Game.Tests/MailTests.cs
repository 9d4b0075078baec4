/*
 * Walks the mailbox on code 12. Opening it requests page 1 with type 9, and a LIST reply for page
 * 1 of 2 builds the rows. A row click then fetches a DETAIL that is shown on the right. The detail
 * and list buttons send their subtypes, and an UPDATE_SLOT reply rewrites one row by its Id.
 */
using Game.Base.Packets;
using Xunit;

public class MailTests
{
    private const string List = "GameCanvas/Inventory/Left/MailList/";
    private const string Detail = "GameCanvas/Inventory/Right/MailDetail/";

    [Fact]
    public void TheMailboxListsPagesOpensAMailAndSendsItsActions()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Run("click GameCanvas/MailButton");
            Assert.Equal(1, client.Next(12, 9).ReadInt());
            client.Reply(ePacketType.MAIL, (byte)MailPacketType.LIST, 1, 2, Client.Json("[{\"Id\":1,\"Title\":\"Quà\",\"Sender\":\"Hệ thống\"},{\"Id\":2,\"Title\":\"Thưởng\",\"Sender\":\"Bang\"},"
                + "{\"Id\":3,\"Title\":\"Chào\",\"Sender\":\"Hệ thống\"}]"));
            client.Until(() => client.Shows(List + "Rows/MailRow(Clone)[2]/Title: Chào"));
            Assert.Contains(List + "Page: 1/2", client.Show());

            // With no row selected the list's actions send nothing.
            client.Run("click " + List + "TakeSelected");
            client.Run("click " + List + "DeleteSelected");
            client.Run("click " + List + "Next");
            GSPacketIn page = client.Received();
            // Next sends type 9 for page 2. Receiving it through Received() also shows that
            // neither click above sent a packet.
            Assert.Equal(new[] { 12, 9, 2 }, new[] { page.Code, page.ReadByte(), page.ReadInt() });

            client.Run("click " + List + "Rows/MailRow(Clone)[1]");
            // Clicking row 1 requests mail 2 with type 1.
            Assert.Equal(2, client.Next(12, 1).ReadInt());
            client.Reply(ePacketType.MAIL, (byte)MailPacketType.DETAIL, Client.Json("{\"Id\":2,\"Title\":\"Thưởng\",\"Content\":\"Thưởng tuần\",\"Gold\":5000,"
                + "\"Attachments\":[{\"Id\":11,\"TemplateId\":1,\"Count\":1,\"Options\":[{\"Options\":{\"ID\":1},\"Value\":30}]},{\"Id\":12,\"TemplateId\":2,\"Count\":5}]}"));
            client.Until(() => client.Shows(Detail + "Content: Thưởng tuần"));
            // Gold 5000 is shown with a dot as the thousands separator.
            Assert.Contains(Detail + "Gold: 5.000 vàng, 0 ngọc", client.Show());
            Assert.Contains(Detail + "Attachments/MailAttach(Clone)[1]/bgCount/Count: x5", client.Show());
            client.Run("click " + Detail + "Attachments/MailAttach(Clone)[0]");
            // The attachment option with ID 1 and value 30 shows as HP +30, the same label that
            // bag item options use.
            Assert.Contains(client.Show(), line => line.StartsWith(Detail + "Popup(Clone)/Content:") && line.Contains("Áo vải") && line.Contains("HP +30") && line.Contains("Số lượng: <size=10>1"));
            client.Run("key Escape");

            string[] buttons = { "TakeGold", "TakeAttach", "TakeAll", "Delete" };
            // Detail buttons and their subtypes: take gold 2, take attachments 3, take all 4,
            // delete 6.
            int[] sent = { 2, 3, 4, 6 };
            for (int i = 0; i < buttons.Length; i++)
            {
                client.Run("click " + Detail + buttons[i]);
                client.Next(12, sent[i]);
            }

            client.Run("click " + List + "Rows/MailRow(Clone)[0]/Selected");
            client.Run("click " + List + "Rows/MailRow(Clone)[2]/Selected");
            client.Run("click " + List + "TakeSelected");
            GSPacketIn take = client.Next(12, 7);
            // Ticking rows 0 and 2 selects mails 1 and 3. Take sends type 7 with a leading 2
            // before the count 2 and the Ids; delete sends type 8 with only the count and the Ids.
            Assert.Equal(new[] { 2, 2, 1, 3 }, new[] { take.ReadInt(), take.ReadInt(), take.ReadInt(), take.ReadInt() });
            client.Run("click " + List + "DeleteSelected");
            GSPacketIn delete = client.Next(12, 8);
            Assert.Equal(new[] { 2, 1, 3 }, new[] { delete.ReadInt(), delete.ReadInt(), delete.ReadInt() });

            client.Reply(ePacketType.MAIL, (byte)MailPacketType.UPDATE_SLOT, Client.Json("{\"Id\":3,\"Title\":\"Chào (đã nhận)\",\"Sender\":\"Hệ thống\"}"));
            // The UPDATE_SLOT reply for Id 3 rewrites the title of row 2 in place.
            client.Until(() => client.Shows(List + "Rows/MailRow(Clone)[2]/Title: Chào (đã nhận)"));
        }
    }
}
