using Game.Base.Packets;
using Xunit;

public class SkillTests
{
    private const string Skill = "GameCanvas/Inventory/Left/MainBagLeft/Skill/";
    private const string Rows = Skill + "Scroll/Content/";
    private const string Bar = "GameCanvas/SkillShortcuts/";

    // In the map with the bag open on its skill tab.
    private static Client OnSkillTab()
    {
        Client client = SettingsTests.WithBag();
        client.Run("click GameCanvas/Inventory/Left/MainBagLeft/SkillTab");
        client.Until(() => client.Shows(Rows + "SkillSlot(Clone)[6]/Level: Lv.1"));
        // A slot takes no click within 0.4 s of the game's start.
        client.Frames(20);
        return client;
    }

    [Fact]
    public void TheSkillTabListsStatsAndSkillsAndItsPopupSpendsPotentialOrUpgrades()
    {
        using (Client client = OnSkillTab())
        {
            Assert.Contains(Rows + "SkillSlot(Clone)[0]/SkillName: HP gốc: 0", client.Show());
            Assert.Contains(Rows + "SkillSlot(Clone)[6]/Description: Lv.2 cần 1K tiềm năng", client.Show());
            Assert.Contains(Rows + "SkillSlot(Clone)[7]/Description: Kỹ năng đã đạt cấp cao nhất", client.Show());

            Assert.Equal(3, InventoryTests.Buttons(client, Rows + "SkillSlot(Clone)[0]", Skill).Count);
            Assert.Contains(client.Show(), line => line.StartsWith(Skill + "Popup(Clone)/Content:") && line.Contains("tăng 0 HP"));
            client.Run("click " + Skill + "Button(Clone)[1]");
            GSPacketIn hp = client.Next(13, 1);
            Assert.Equal(new[] { 1, 2 }, new[] { hp.ReadByte(), hp.ReadInt() });

            Assert.Equal(new[] { "Nâng cấp", "Gán\nPhím tắt" }, InventoryTests.Buttons(client, Rows + "SkillSlot(Clone)[6]", Skill));
            client.Run("click " + Skill + "Button(Clone)[0]");
            GSPacketIn upgrade = client.Next(13, 1);
            Assert.Equal(new[] { 0, 1 }, new[] { upgrade.ReadByte(), upgrade.ReadInt() });
        }
    }

    [Fact]
    public void ASpecialSkillIsLearntAfterAConfirmAndItsOffersAreListed()
    {
        using (Client client = OnSkillTab())
        {
            Assert.Equal(new[] { "Học", "Xem" }, InventoryTests.Buttons(client, Rows + "SkillSlot(Clone)[5]", Skill));
            client.Run("click " + Skill + "Button(Clone)[0]");
            client.Until(() => client.Show().Exists(line => line.StartsWith("Dialog/Panel/Message: Học kỹ năng nội tại cần 50.000 vàng")));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            client.Next(13, 2);

            // A slot takes no second click within 0.4 s.
            client.Frames(20);
            InventoryTests.Buttons(client, Rows + "SkillSlot(Clone)[5]", Skill);
            client.Run("click " + Skill + "Button(Clone)[1]");
            client.Until(() => client.Shows("GameCanvas/Inventory/Left/SkillSpecial/Rows/SkillSlot(Clone)/SkillName: Tăng sức đánh"));
        }
    }

    [Fact]
    public void AShortcutIsSetFromThePopupAndTheBarIsBuiltFromTheReply()
    {
        using (Client client = OnSkillTab())
        {
            Assert.Contains(Bar + "SkillShortcut(Clone)[0]/Icon: (image skill_1)", client.Show());
            InventoryTests.Buttons(client, Rows + "SkillSlot(Clone)[6]", Skill);
            client.Run("click " + Skill + "Button(Clone)[1]");
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)[2]/Text: Gán ô\n3"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[2]");
            GSPacketIn set = client.Next(13, 0);
            Assert.Equal(new[] { 1, 2 }, new[] { set.ReadInt(), set.ReadInt() });

            client.Reply(ePacketType.SKILL, (byte)SkillPacketType.SHORTCUT, Client.Json("[-1,-1,1]"));
            client.Until(() => client.Shows(Bar + "SkillShortcut(Clone)[2]/Icon: (image skill_1)"));
            Assert.DoesNotContain(Bar + "SkillShortcut(Clone)[0]/Icon: (image skill_1)", client.Show());
        }
    }

    [Fact]
    public void AReadySkillIsUsedByKeyOrClickAndOneInCooldownSendsNothing()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Frames(2);
            client.Run("key Alpha2");
            Assert.Equal(8, client.Next(7, 9).ReadInt());
            GSPacketIn shield = client.Next(7, 6);
            Assert.Equal(new[] { 9, -99 }, new[] { shield.ReadInt(), shield.ReadInt() });

            client.Message(27, 19, 30000);
            client.Until(() => client.Shows(Bar + "SkillShortcut(Clone)[1]/m_bgDelay: (image skill_1)"));
            // Past the 300 ms of the clock that the shortcut keys wait after a press.
            System.Threading.Thread.Sleep(310);
            client.Run("key Alpha2");
            client.Frames(2);
            Assert.Contains(Bar + "SkillShortcut(Clone)[1]/m_bgDelay: (image skill_1)", client.Show());

            // The next request is the click's on the ready slot, not the key's.
            client.Run("click " + Bar + "SkillShortcut(Clone)[0]");
            GSPacketIn select = client.Received();
            Assert.Equal(new[] { 7, 9, 7 }, new[] { select.Code, select.ReadByte(), select.ReadInt() });
        }
    }
}
