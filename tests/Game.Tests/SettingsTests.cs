using System;
using Game.Base.Packets;
using Xunit;

public class SettingsTests
{
    private const string Bag = "GameCanvas/Inventory/Left/MainBagLeft/";
    private const string Exchange = "GameCanvas/Inventory/Right/Exchange/";
    private const string Quest = "[{\"Info\":{\"ID\":1,\"NpcId\":1,\"Title\":\"Đậu thần\",\"Detail\":\"Thu hoạch đậu.\"},"
        + "\"Data\":{\"CurrentCondiction\":1,\"Condition1\":0,\"IsComplete\":true},\"ListCondition\":[{\"Info\":{\"Para1\":\"13\",\"Para2\":2,\"CondictionTitle\":\"Thu hoạch\"}}]}]";

    // The map with the bag open on its first tab.
    internal static Client WithBag()
    {
        Client client = ZoneTests.InMap();
        client.Run("key F1");
        client.Next(0, 0);
        InventoryTests.Reply(client, 0);
        client.Frames(10);
        return client;
    }

    [Fact]
    public void TheQuestLogShowsTheQuestsItsNpcIsMarkedAndAcceptAsksTheNpcTalkedTo()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Run("key Tab");
            client.Run("key Return");
            Assert.Equal(1, client.Next(9, 0).ReadInt());
            client.Reply(ePacketType.QUEST, (byte)QuestPacketType.INFO, Client.Json(Quest));
            client.Until(() => client.Shows("World/Npcs/Ông Gohan/effectUp: (skeleton) at 4,1"));
            client.Run("key F1");
            client.Next(0, 0);
            InventoryTests.Reply(client, 0);
            client.Until(() => client.Show().Exists(line => line.StartsWith(Bag + "Quest/Log: ") && line.Contains("Thu hoạch (2/2)") && line.Contains("(Hoàn thành)")));
            client.Run("click " + Bag + "Quest/Accept");
            Assert.Equal(1, client.Next(5, 1).ReadInt());

            client.Reply(ePacketType.QUEST, (byte)QuestPacketType.FINISH, Client.Json("[]"));
            client.Until(() => client.Show().Exists(line => line.StartsWith(Bag + "Quest/Log: Hiện tại không còn nhiệm vụ nào")));
        }
    }

    [Fact]
    public void EachSettingDoesWhatItStandsFor()
    {
        using (Client client = WithBag())
        {
            const string Rows = Bag + "Setting/";
            client.Run("click " + Bag + "SettingTab");
            client.Until(() => client.Shows(Rows + "ONOFF_AUDIO/Text: Âm thanh: Bật"));
            client.Run("key Return");
            client.Frames(2);
            Assert.DoesNotContain("Exception", client.Errors);
            client.Run("click " + Rows + "ONOFF_AUDIO");
            client.Run("click " + Rows + "ONOFF_ATTACK_EFFECT");
            Assert.Contains(Rows + "ONOFF_AUDIO/Text: Âm thanh: Tắt", client.Show());
            Assert.False(SoundManager.Instance.IsActive);
            Assert.Equal("false", UnityEngine.PlayerPrefs.GetString("OnOffAttackEffect"));

            Assert.Contains("GameCanvas/Joystick/Background: (image Joystick)", client.Show());
            client.Run("click " + Rows + "VIRTUALBOARD");
            Assert.DoesNotContain("GameCanvas/Joystick/Background: (image Joystick)", client.Show());

            client.Run("click " + Rows + "ONOFF_AUTO");
            client.Next(0, 32);
            client.Run("click " + Rows + "CHANGE_ZONE");
            client.Next(0, 16);
            client.Run("click " + Rows + "WORLD_CHAT");
            Assert.Contains("GameCanvas/ChatBox/Box/Title: Thế giới", client.Show());
            client.Run("click " + Rows + "REGISTER");
            Assert.Contains("Dialog/Panel/Message: Đăng ký tài khoản cho nhân vật này?", client.Show());
        }
    }

    [Fact]
    public void AfterAReloginTheNextLoginsBagAndAnExchangeOfferShowTheirItems()
    {
        using (Client client = WithBag())
        {
            InventoryTests.Items(client, 0, 20, new[] { 102, 2, 5, 11, 1, 0 });
            client.Until(() => client.Shows("GameCanvas/HealthButton/Text: 5"));
            client.Run("click " + Bag + "SettingTab");
            client.Run("click " + Bag + "Setting/RELOGIN");
            client.Accept();
            client.Run("type Login/Username hero");
            client.Run("type Login/Password secret");
            client.Run("click Login/LoginButton");
            Assert.Equal((int)ePacketType.LOGIN, client.Received().Code);
            WorldTests.Enter(client);

            InventoryTests.Items(client, 0, 20, new[] { 102, 2, 5, 11, 1, 0 });
            client.Run("key F1");
            client.Next(0, 0);
            InventoryTests.Reply(client, 0);
            client.Until(() => client.Shows(Bag + "BagTab/Text: Hành trang"));
            client.Run("click " + Bag + "BagTab");
            client.Until(() => client.Shows(Bag + "Bag/Scroll/Content/MAINBAG_11_11/TxtCount: 5"));

            client.Reply(ePacketType.EXCHANGE, 0, 9, "Chichi");
            client.Until(() => client.Shows("Dialog/Panel/Message: Chichi muốn giao dịch với bạn"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            client.Next(10, 1);
            client.Reply(ePacketType.EXCHANGE, 1, Guid.NewGuid());
            client.Reply(ePacketType.EXCHANGE, 3, 750, Client.Json("[{\"Id\":301,\"TemplateId\":2,\"Count\":12}]"));
            client.Run("click " + Exchange + "PartnerTab");
            client.Until(() => client.Shows(Exchange + "Partner/Rev_0/TxtCount: 12"));
            Assert.Contains(Exchange + "Partner/RevGold: 750", client.Show());
        }
    }

    [Fact]
    public void AJoystickDragMovesTheCharacterAndItsMoveIsSent()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Run("drag GameCanvas/Joystick 50 0");
            client.Frames(10);
            client.Run("release GameCanvas/Joystick");
            GSPacketIn move = client.Next(7, 2);
            Assert.True(move.ReadByte() == 0 && move.ReadFloat() > 2.5f);
            client.Frames(2);
            Assert.DoesNotContain("World/Characters/hero/Spine: (skeleton) at 2.5,1", client.Show());
        }
    }
}
