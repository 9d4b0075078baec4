/*
 * Tests how other players, monsters and ground items in the current map follow server messages,
 * all starting from InMap, which adds the shared map of WorldTests to a logged-in client. InMap
 * waits for the monster's name and for the 7/10 request sent on entering the map, so each test
 * starts after that packet.
 */
using Game.Base.Packets;
using Xunit;

public class ZoneTests
{
    /// <summary>
    /// A second player with id 2 at 5,1; the move, look, position and leave messages name it by
    /// that id.
    /// </summary>
    internal const string Bulma = "{\"Id\":2,\"Name\":\"Bulma\",\"X\":5,\"Y\":1,\"Head\":\"Head-3\",\"Body\":\"Body-3\",\"Foot\":\"Foot-3\",\"HP\":150,\"HPFull\":150}";

    // A client in the map of WorldTests: an NPC at 4,1, the monster 21 at 10,1 and the item 31 at 6,1.
    internal static Client InMap()
    {
        Client client = WorldTests.InWorld();
        WorldTests.Map(client, "Làng Aru");
        WorldTests.MapInfo(client, 1);
        client.Until(() => client.Shows("World/Mobs/Khủng long/Body/Name: Khủng long"));
        // Awaiting the entry request here keeps it out of the later Next and Received checks.
        client.Next(7, 10);
        return client;
    }

    [Fact]
    public void AnotherPlayerAppearsMovesChangesItsLookAndLeaves()
    {
        using (Client client = InMap())
        {
            client.Message(107, Client.Json(Bulma));
            client.Until(() => client.Shows("World/Characters/Bulma/Spine/Canvas/HeadObject/Object_Name/LabelName: Bulma"));

            // Message 2 moves player 2 to 6.5,2, and message 29 swaps its head to Head-9, shown as
            // a new part at the same spot.
            client.Message(2, 2, 6.5f, 2f);
            client.Until(() => client.Shows("World/Characters/Bulma/Spine: (skeleton) at 6.5,2"));
            client.Message(29, 2, "Head-9", "Body-3", "Foot-3");
            client.Until(() => client.Shows("World/Characters/Bulma/Spine/Skeleton/Parts/Head-9: (sprite Head-9) at 6.5,2"));

            // A position set by the server stays: the glide follows it instead of going back.
            client.Message(14, 2, 3f, 1f, 0);
            client.Until(() => client.Shows("World/Characters/Bulma/Spine: (skeleton) at 3,1"));
            // After ten more frames it must still be at 3,1 and not back at 6.5,2.
            client.Frames(10);
            Assert.Contains("World/Characters/Bulma/Spine: (skeleton) at 3,1", client.Show());

            // Message 1 with id 2 removes every object under Bulma.
            client.Message(1, 2);
            client.Until(() => !client.Show().Exists(line => line.StartsWith("World/Characters/Bulma")));
        }
    }

    [Fact]
    public void MonsterHpShowsOnItsBarWithTheDamageAndDeathHidesItUntilItLivesAgain()
    {
        using (Client client = InMap())
        {
            // Monster 21 drops to 150 after 50 damage and shows -50; message 5 heals it to 180 of
            // 200, and +30 is the gain from 150.
            client.Message(7, 21, 150.0, 50, false, 1000);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Body/Canvas/HeadObject/HP/statValue: 150/200"));
            Assert.Contains("World/Mobs/Khủng long/Body/TextEffect(Clone)/Text: -50", client.Show());
            client.Message(5, 21, 180.0, 200);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Body/TextEffect(Clone)/Text: +30"));

            // A blow down to 0 followed by message 6 hides the body and the name; message 8 brings
            // it back at 11,1 with full HP of 200.
            client.Message(7, 21, 0.0, 180, true, 1000);
            client.Message(6, 21);
            client.Until(() => !client.Shows("World/Mobs/Khủng long/Body: (skeleton KhungLong) at 10,1"));
            Assert.DoesNotContain("World/Mobs/Khủng long/Body/Name: Khủng long", client.Show());

            client.Message(8, 21, 0, false, 0, 11f, 1f, 200.0);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Body: (skeleton KhungLong) at 11,1"));
            Assert.Contains("World/Mobs/Khủng long/Body/Canvas/HeadObject/HP/statValue: 200/200", client.Show());
        }
    }

    [Fact]
    public void MonsterGoesToTheServersPositionAndReportsItUnlessHeld()
    {
        using (Client client = InMap())
        {
            // A position message moves the monster at once and is sent back as 7/3 with the id,
            // then x 11 and y 1.
            client.Message(3, 21, 11f, 1f);
            GSPacketIn sync = client.Next(7, 3);
            Assert.Equal(new object[] { 21, 11f, 1f }, new object[] { sync.ReadInt(), sync.ReadFloat(), sync.ReadFloat() });
            Assert.Contains("World/Mobs/Khủng long/Body: (skeleton KhungLong) at 11,1", client.Show());

            // While message 44 holds the monster with true, the move to 9,1 is not applied even
            // after 100 frames, though the heal from 200 to 250 still shows +50; releasing with
            // false lets it reach 9,1.
            client.Message(44, 21, true);
            client.Message(3, 21, 9f, 1f);
            client.Message(5, 21, 250.0, 300);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Body/TextEffect(Clone)/Text: +50"));
            client.Frames(100);
            Assert.Contains("World/Mobs/Khủng long/Body: (skeleton KhungLong) at 11,1", client.Show());
            client.Message(44, 21, false);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Body: (skeleton KhungLong) at 9,1"));
        }
    }

    [Fact]
    public void GroundItemsAppearWithTheirNameAndGo()
    {
        using (Client client = InMap())
        {
            // Item 77 of template 2 is dropped at 3.5,1 as the second ItemMap clone after the
            // map's item 31; message 11 removes it while item 31 stays.
            client.Message(9, 77, 1, 2, 3.5f, 1f, 0);
            client.Until(() => client.Shows("World/Mobs/ItemMap(Clone)[1]/Icon: (sprite item_2) at 3.5,1"));
            Assert.Contains("World/Mobs/ItemMap(Clone)[1]/Name: Đậu thần", client.Show());
            client.Message(11, 77);
            client.Until(() => !client.Shows("World/Mobs/ItemMap(Clone)[1]/Name: Đậu thần"));
            Assert.Contains("World/Mobs/ItemMap(Clone)/Name: Đậu thần", client.Show());
        }
    }
}
