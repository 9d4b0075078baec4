/*
 * Checks the chat box, the chat list, the friend list and the notice and pet-tip bubbles by
 * driving the client with keys, clicks and typed text. Each test checks the packets each kind of
 * line sends and the lines the UI shows for server replies. Say types first and sends second,
 * because the Send or Return reads whatever the input holds at that moment.
 */
using System.Linq;
using Game.Base.Packets;
using Xunit;

public class ChatTests
{
    private const string Box = "GameCanvas/ChatBox/Box/";
    private const string ChatList = "GameCanvas/Inventory/Left/ChatList/";
    private const string FriendList = "GameCanvas/Inventory/Left/FriendList/";

    private static void Say(Client client, string command, string line)
    {
        client.Run("type " + Box + "Input " + line);
        client.Run(command);
    }

    [Fact]
    public void TheChatBoxSendsEachKindOfLineAndTheChatListShowsTheLinesReceived()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Message(107, Client.Json(ZoneTests.Bulma));
            // Bulma's character tells the server her map is loaded too.
            client.Next(7, 10);
            // The R key opens the box, and the title "Chat" shows it is in its plain mode.
            client.Run("key R");
            client.Until(() => client.Shows(Box + "Title: Chat"));
            client.Run("key Return");
            client.Frames(1);
            Say(client, "key Return", "xin chào");
            GSPacketIn said = client.Received();
            // A plain line goes out with Code 0, then byte 4, then the text.
            Assert.Equal(new object[] { 0, (byte)4, "xin chào" }, new object[] { said.Code, said.ReadByte(), said.ReadString() });

            // The chat buttons change which packet the same Send produces. Here world chat is
            // expected as Next(0, 7) and guild chat as Next(6, 3).
            client.Run("click GameCanvas/ChatButtons/WorldChat");
            Say(client, "click " + Box + "Send", "mua đậu");
            Assert.Equal("mua đậu", client.Next(0, 7).ReadString());
            client.Run("click GameCanvas/ChatButtons/GuildChat");
            Say(client, "click " + Box + "Send", "họp bang");
            Assert.Equal("họp bang", client.Next(6, 3).ReadString());

            // Each reply carries CharId, NickName and Content. The line from CharId 2, who is in
            // the zone, also appears in a bubble above that character.
            client.Reply(ePacketType.CHARACTER, 4, Client.Json("{\"CharId\":2,\"NickName\":\"Bulma\",\"Content\":\"Chào Hero!\"}"));
            client.Reply(ePacketType.CHARACTER, 7, Client.Json("{\"CharId\":7,\"NickName\":\"Yamcha\",\"Content\":\"Săn rồng không?\"}"));
            client.Until(() => client.Shows("World/Characters/Bulma/Spine/ChatBox/Bubble/Text: Chào Hero!"));
            // The chat list is opened through InventoryManager directly, not through a click.
            InventoryManager.Instance.OpenChatList(true);
            client.Until(() => client.Shows(ChatList + "Rows/ChatRow(Clone)[1]/Text: Săn rồng không?"));
            Assert.Contains(ChatList + "Rows/ChatRow(Clone)[0]/NickName: Bulma", client.Show());

            // Row [0] selects the first sender, and Button(Clone)[0] opens a private chat with
            // that sender. The whisper then carries CharId 2 ahead of the text.
            client.Run("click " + ChatList + "Rows/ChatRow(Clone)[0]");
            client.Run("click " + ChatList + "Button(Clone)[0]");
            client.Until(() => client.Shows(Box + "Title: Chat riêng: Bulma"));
            Say(client, "click " + Box + "Send", "hẹn gặp");
            GSPacketIn whisper = client.Next(0, 5);
            Assert.Equal(new object[] { 2, "hẹn gặp" }, new object[] { whisper.ReadInt(), whisper.ReadString() });
        }
    }

    [Fact]
    public void TheAccountMenuOpensTheFriendListWhosePopupChatsAndUnfriends()
    {
        using (Client client = ZoneTests.InMap())
        {
            // The second friend has no IsOnline field, and the assertions below show that friend
            // as offline.
            client.Reply(ePacketType.FRIEND, 2, Client.Json("[{\"CharId\":2,\"NickName\":\"Bulma\",\"IsOnline\":true,\"FightPower\":15400},"
                + "{\"CharId\":7,\"NickName\":\"Yamcha\",\"FightPower\":8200}]"));

            client.Run("click GameCanvas/AccountButton");
            client.Until(() => client.Shows("GameCanvas/Inventory/Left/AccountInfo/FRIEND/Text: Bạn bè"));
            client.Run("click GameCanvas/Inventory/Left/AccountInfo/FRIEND");
            // The first friend in the reply lands at row [1], so the list order does not follow
            // the reply's order.
            client.Until(() => client.Shows(FriendList + "Rows/FriendRow(Clone)[1]/NickName: Bulma"));
            // A fight power of 15400 is shown shortened as "15,4K". The popup below shows the full
            // number.
            Assert.Contains(FriendList + "Rows/FriendRow(Clone)[1]/FightPower: 15,4K", client.Show());
            Assert.Contains(FriendList + "Rows/FriendRow(Clone)[1]/StatusOnline/Text: Đang online", client.Show());
            Assert.Contains(FriendList + "Rows/FriendRow(Clone)[0]/StatusOffline/Text: Đang offline", client.Show());
            Assert.DoesNotContain(FriendList + "Rows/FriendRow(Clone)[0]/StatusOnline/Text: Đang online", client.Show());

            client.Run("click " + FriendList + "Rows/FriendRow(Clone)[1]");
            Assert.Contains(client.Show(), line => line.StartsWith(FriendList + "Popup(Clone)/Content:") && line.Contains("Sức mạnh: 15400"));
            // Button(Clone)[1] of the popup sends CharId 2 in Next(11, 1). Button(Clone)[0] of the
            // popup opens a private chat instead.
            client.Run("click " + FriendList + "Button(Clone)[1]");
            Assert.Equal(2, client.Next(11, 1).ReadInt());

            client.Run("click " + FriendList + "Rows/FriendRow(Clone)[0]");
            client.Run("click " + FriendList + "Button(Clone)[0]");
            client.Until(() => client.Shows(Box + "Title: Chat riêng: Yamcha"));
        }
    }

    [Fact]
    public void NoticesScrollOneAfterTheOtherAndAPetTipShowsEachPart()
    {
        using (Client client = ZoneTests.InMap())
        {
            // Two system notices and one guild notice arrive together. The system notices show in
            // turn, and the guild notice shows in its own bar in between.
            client.Reply(ePacketType.CHARACTER, 41, "Bảo trì lúc 22h");
            client.Reply(ePacketType.CHARACTER, 41, "Săn rồng bắt đầu");
            client.Reply(ePacketType.CHARACTER, 42, "Bang họp lúc 20h");
            client.Until(() => client.Shows("GameCanvas/SystemNotice/Bg/Text: Bảo trì lúc 22h"));
            client.Until(() => client.Shows("GameCanvas/GuildNotice/Bg/Text: Bang họp lúc 20h"));
            client.Until(() => client.Shows("GameCanvas/SystemNotice/Bg/Text: Săn rồng bắt đầu"));

            // The "|" splits one tip into parts, and the parts show one after the other in the
            // same bubble.
            client.Reply(ePacketType.CHARACTER, 43, "Chủ nhân ơi|Đói quá!");
            client.Until(() => client.Shows("GameCanvas/PetTips/Bubble/Text: Chủ nhân ơi"));
            client.Until(() => client.Shows("GameCanvas/PetTips/Bubble/Text: Đói quá!"));
            // A tip that comes while the bubble closes (after 1 s of 50 frames) shows next.
            client.Frames(60);
            client.Reply(ePacketType.CHARACTER, 43, "No rồi");
            client.Until(() => client.Shows("GameCanvas/PetTips/Bubble/Text: No rồi"));
        }
    }
}
