/*
 * Builds the logged-in client that the travel and zone tests start from, and checks what
 * character, map and stat messages put into the scene. InWorld writes icon files into the client's
 * data folder, then Enter plays the login answers in order: message 101 with the template JSON
 * must bring a CLIENT_READY packet, and 102 with the character JSON must bring packet 0 with
 * subtype 12. Map and MapInfo then feed messages 103 and 24, the pair a map change needs, with
 * fixed ids and positions that other tests rely on.
 */
using System.IO;
using System.Linq;
using Game.Base.Packets;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Templates sent at login: items 1 and 2, NPCs 1, 3 and 5, monster 1 with 200 HP, skills 1 and
    /// 19, and a MapList tying code hoacuc to map id 2. Scene paths such as World/Npcs/Ông Gohan
    /// and World/Mobs/Khủng long are built from these names, and item 2's name Đậu thần is the
    /// ground item label.
    /// </summary>
    private const string Templates = "{\"Templates\":[{\"TemplateID\":1,\"type\":0,\"Plan\":0,\"name\":\"Áo vải\",\"description\":\"Áo thô\",\"iconID\":1,\"options\":\"[]\"},"
        + "{\"TemplateID\":2,\"type\":20,\"name\":\"Đậu thần\",\"description\":\"Hồi HP\",\"iconID\":2,\"options\":\"[]\"}],\"Options\":[{\"ID\":1,\"name\":\"HP +#\"}],"
        + "\"NPCs\":[{\"ID\":1,\"Name\":\"Ông Gohan\",\"Avatar\":\"Gohan\"},{\"ID\":3,\"Name\":\"Bunma\",\"Avatar\":\"Bunma\"},{\"ID\":5,\"Name\":\"Đậu thần\",\"Avatar\":\"DauThan\"}],"
        + "\"Monsters\":[{\"ID\":1,\"Name\":\"Khủng long\",\"Icon\":\"Mob\",\"Avatar\":\"KhungLong\",\"HP\":200}],"
        + "\"Skills\":[{\"Template\":{\"id\":1,\"name\":\"Đấm\",\"description\":\"Đấm thường\",\"damInfo\":\"#% sức đánh\",\"iconId\":1,\"type\":1},"
        + "\"SkillDetails\":[{\"skillId\":1,\"point\":1,\"dx\":60,\"coolDown\":60000,\"damage\":100},{\"skillId\":1,\"point\":2,\"powRequire\":1000,\"damage\":110}],"
        + "\"Animations\":[{\"Point\":1,\"Nameskill\":\"Attack\",\"Time\":400,\"BallType\":\"Shoot-fly-1\",\"ExType\":\"Shoot-dame-1\"}]},"
        + "{\"Template\":{\"id\":19,\"name\":\"Khiên\",\"iconId\":1,\"type\":3},\"SkillDetails\":[{\"skillId\":19,\"point\":1,\"coolDown\":30000}],"
        + "\"Animations\":[{\"Point\":1,\"Nameskill\":\"Buff\",\"Time\":5000,\"ExType\":\"Khien\"}]}],"
        + "\"SkillSpecials\":[{\"ID\":1,\"Info\":\"Tăng sức đánh\",\"InfoFormat\":\"Tăng #% sức đánh\"}],"
        + "\"GuildLevelList\":[{\"Lv\":1,\"MaxPlayer\":10}],\"MapList\":[{\"id\":2,\"Code\":\"hoacuc\",\"Name\":\"Đồi hoa cúc\"}],"
        + "\"GiftCodes\":[{\"Info\":{\"ID\":1,\"Name\":\"Quà tân thủ\",\"EndTime\":\"2027-01-31T00:00:00\"},"
        + "\"Items\":[{\"Planet\":-1,\"TemplateID\":2,\"Count\":10,\"Options\":\"[]\"}]},"
        + "{\"Info\":{\"ID\":2,\"Name\":\"Code sự kiện\",\"HaveCode\":true},\"Items\":[]}],"
        + "\"ServerConfigs\":[{\"Key\":\"CLIENT_VERSION_PC\",\"Value\":\"1.0\"},{\"Key\":\"TEMPLATE_SPLIT_TYPES\",\"Value\":\"20\"},"
        + "{\"Key\":\"GOLD_SELL_ITEM\",\"Value\":\"100\"},{\"Key\":\"OpenSkillNoiTai_Price\",\"Value\":\"50000\"},"
        + "{\"Key\":\"Disciple_Skill_RequestPower\",\"Value\":\"1000000,10000000,100000000\"}]}";

    /// <summary>
    /// Only the name and x vary, and y is always 1; Skills is itself a JSON string holding the
    /// skill list, so its inner quotes are escaped twice.
    /// </summary>
    private static string CharInfo(string name, float x)
    {
        return "{\"Id\":1,\"Name\":\"" + name + "\",\"Level\":3,\"Exp\":1200,\"TiemNang\":500,\"X\":" + x + ",\"Y\":1,"
            + "\"HP\":100,\"HPFull\":100,\"MP\":50,\"MpFull\":50,\"Gold\":1500000,\"Gem\":20,\"GemLock\":5,\"ProcessQuest\":1,"
            + "\"DauThanLevel\":1,\"DauThanCount\":3,\"DauThanGetTime\":\"2099-01-01T00:00:00\","
            + "\"Titles\":[{\"TitleID\":1,\"IsUse\":true,\"Text\":\"Chiến binh\"},{\"TitleID\":2,\"Text\":\"Thợ săn\"}],"
            + "\"Head\":\"Head-7\",\"Body\":\"Body-7\",\"Foot\":\"Foot-7\",\"Speed\":5,\"ListSkillShortcut\":[1,19,-1],"
            + "\"ListSkillSpecial\":[{\"ID\":1,\"Info\":\"Tăng sức đánh\"}],"
            + "\"Skills\":\"[{\\\"Id\\\":7,\\\"SkillId\\\":1,\\\"Point\\\":1,\\\"Template\\\":{\\\"id\\\":1,\\\"damInfo\\\":\\\"#% sức đánh\\\",\\\"iconId\\\":1,\\\"type\\\":1,\\\"manaUseType\\\":0}},"
            + "{\\\"Id\\\":8,\\\"SkillId\\\":19,\\\"Point\\\":1,\\\"Template\\\":{\\\"id\\\":19,\\\"iconId\\\":1,\\\"type\\\":3}}]\"}";
    }

    // A client past login, with the templates and the character.
    internal static Client InWorld()
    {
        // The icon files for item_1, item_2 and skill_1 are written before login, so icons such as
        // the item_2 sprite can be found when the templates load.
        Client client = new Client(prepareDataDir: dir => { File.WriteAllText(Path.Combine(dir, "item_1"), "icon"); File.WriteAllText(Path.Combine(dir, "item_2"), "icon"); File.WriteAllText(Path.Combine(dir, "skill_1"), "icon"); });
        Enter(client);
        return client;
    }

    // The server's answers to a login: the templates, then the character.
    internal static void Enter(Client client)
    {
        client.Message(101, Client.Json(Templates));
        // The templates must be answered with CLIENT_READY before the character is sent.
        Assert.Equal((int)ePacketType.CLIENT_READY, client.Received().Code);
        client.Message(102, Client.Json(CharInfo("hero", 2.5f)));
        GSPacketIn done = client.Received();
        // The character message is answered with packet 0 and subtype 12, the same answer that
        // message 106 gets later.
        Assert.Equal(new[] { 0, 12 }, new[] { done.Code, done.ReadByte() });
    }

    internal static void Map(Client client, string name)
    {
        // Sends map id 1, an empty waypoint list, the given name and a two-row tile grid; the
        // travel test sends the same message with id 2.
        client.Message(103, 1, 0, 0, "{\"WayPoints\":[]}", 0, name, 1, System.Text.Encoding.UTF8.GetBytes("0000\n1111"));
    }

    internal static void MapInfo(Client client, int npcTemplate)
    {
        // Builds one NPC of the given template at 4,1, monster 21 of template 1 with 200 of 200 HP
        // at 10,1, and ground item 31 of template 2 at 6,1.
        client.Message(24, (sbyte)1, 11, 4f, 1f, npcTemplate, "", "0", 1,
            (sbyte)1, true, false, false, false, false, 1, 21, (sbyte)0, 200L, 200L, 1, 10L, 10L, 10f, 1f, 2, 0, true, 3,
            1, 31, -1, 2, 6f, 1f);
    }

    [Fact]
    public void TheCharacterIsCreatedUnderCharactersAndAnUpdateReplacesItsInfo()
    {
        using (Client client = InWorld())
        {
            client.Until(() => client.Shows("World/Characters/hero/Spine: (skeleton) at 2.5,1"));
            // The part at index 1 of the skeleton's parts must carry the Head-7 name from
            // CharInfo.
            Assert.Equal("Head-7", HostConsole.Find("World/Characters/hero/Spine/Skeleton/Parts").transform.GetChild(1).name);

            // An update is answered with 0/12 and moves the object to x 6 while it stays under
            // World/Characters/hero; the test waits for hero2 on the status sheet after message
            // 20.
            client.Message(106, Client.Json(CharInfo("hero2", 6f)));
            client.Next(0, 12);
            Assert.Equal(6f, HostConsole.Find("World/Characters/hero").transform.position.x);
            client.Message(20, 90);
            client.Until(() => client.Shows("Game/Status/Info1/Info1_NickName: hero2"));
        }
    }

    [Fact]
    public void TheMapBuildsItsNpcsMonstersAndItemsAndAClearReplacesThem()
    {
        using (Client client = InWorld())
        {
            // After the map message the loading text shows and 7/10 is sent; the map info then
            // builds the NPC, monster and item and must hide the loading text.
            Map(client, "Làng Aru");
            client.Until(() => client.Shows("GameCanvas/Loading/Text: Đang tải..."));
            client.Next(7, 10);
            MapInfo(client, 1);
            client.Until(() => client.Shows("World/Npcs/Ông Gohan/Name: Ông Gohan"));
            Assert.Contains("World/Mobs/Khủng long/Body/Name: Khủng long", client.Show());
            Assert.Contains("World/Mobs/ItemMap(Clone)/Name: Đậu thần", client.Show());
            Assert.DoesNotContain("GameCanvas/Loading/Text: Đang tải...", client.Show());

            // Message 0 brings back the loading text; Bunma then replaces Gohan and one ground
            // item name is left, so the old map's objects are cleared rather than added to.
            client.Message(0);
            client.Until(() => client.Shows("GameCanvas/Loading/Text: Đang tải..."));
            Map(client, "Rừng Karin");
            MapInfo(client, 3);
            client.Until(() => client.Shows("World/Npcs/Bunma/Name: Bunma"));
            Assert.DoesNotContain(client.Show(), line => line.StartsWith("World/Npcs/Ông Gohan"));
            Assert.Single(client.Show(), line => line.StartsWith("World/Mobs/ItemMap(Clone)/Name"));
            // The 7/10 for the second map is taken after the build, and TileMap.MapName holds the
            // newer name.
            client.Next(7, 10);
            Assert.Equal("Rừng Karin", TileMap.MapName);
        }
    }

    [Fact]
    public void StatsFramesChangeTheSheetAndTheBars()
    {
        using (Client client = InWorld())
        {
            // HP 90 of 120 and MP 40 of 60 fill both the bars and the Info2 lines of the sheet.
            client.Message(22, 1, 90, 120, 40, 60, 12, 3, 1);
            client.Until(() => client.Shows("GameCanvas/HPBar/statValue: 90/120"));
            Assert.Contains("GameCanvas/MPBar/statValue: 40/60", client.Show());
            Assert.Contains("Game/Status/Info2/Info2_HP: HP: 90/120", client.Show());

            // Message 30 sets gold to 2000000, shown as 2.000.000, and HP to 80; message 21
            // changes MP alone to 35 and keeps the maximum of 60.
            client.Message(30, 2000000, 30, 80, 30, 6);
            client.Message(21, 35);
            client.Until(() => client.Shows("Game/Status/Info2/Info2_KI: MP: 35/60"));
            Assert.Contains("Game/Status/Info2/Info2_HP: HP: 80/120", client.Show());
            Assert.Contains("Game/Status/PlayerCurrency_MainBagLeft/Text_Gold: 2.000.000", client.Show());

            // Kind 0 adds 100 power, shown as floating text: 1200 from CharInfo plus 100 gives
            // 1300, written 1,3K; kind 1 adds 50 to the 500 potential points, giving 550.
            client.Message(42, 0, 100, true);
            client.Until(() => client.Shows("World/Characters/hero/Spine/TextEffect(Clone)/Text: 100"));
            Assert.Contains("Game/Status/Info1/Info1_SucManh: Sức mạnh: 1,3K", client.Show());
            client.Message(42, 1, 50, true);
            client.Until(() => client.Shows("Game/Status/Info3/Info3_Diem: 550"));
        }
    }
}
