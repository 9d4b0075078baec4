/*
 * Drives the inventory's travel panels from the map-ready client of ZoneTests.InMap by pressing
 * keys, clicking scene paths and replying with server packets, then checks both the packets the
 * client sends and the lines its scene shows. Most steps follow one order: a key sends a request,
 * the test answers with a reply made of an ePacketType, a subtype, a count and id-name pairs,
 * waits until the rows show, then clicks one and reads the sent packet's fields in the order they
 * were written. The capsule test also plays messages 0, 103 and 24 to check that the new map
 * replaces the old.
 */
using System.Text;
using System.Threading;
using Game.Base.Packets;
using Xunit;

public class TravelTests
{
    /// <summary>
    /// Every capsule, zone and event path below is built on this prefix, so a change to the left
    /// panel's place in the scene needs only this one edit.
    /// </summary>
    private const string Left = "GameCanvas/Inventory/Left/";

    /// <summary>
    /// One frame is stepped after the press so the key's handler has run before the test reads what
    /// was sent or shown.
    /// </summary>
    private static void Key(Client client, string key)
    {
        client.Run("key " + key);
        client.Frames(1);
    }

    [Fact]
    public void TheCapsuleListsMapsGoesToOneOrToATypedCodeAndTheNewMapReplacesTheOld()
    {
        using (Client client = ZoneTests.InMap())
        {
            Key(client, "C");
            // The reply is only given once C has sent packet 0 with subtype 22; its body is a
            // count of 2, then id 1 with Làng Aru and id 2 with Đồi hoa cúc.
            client.Next(0, 22);
            client.Reply(ePacketType.CHARACTER, 22, 2, 1, "Làng Aru", 2, "Đồi hoa cúc");
            client.Until(() => client.Shows(Left + "Capsule/Maps/CapsuleRow(Clone)[1]/Label: Đồi hoa cúc"));
            client.Frames(10);

            // A code no map has, or none, sends nothing.
            foreach (string code in new[] { "", "xyz", "hoacuc" })
            {
                client.Run("click " + Left + "Capsule/MapCode");
                client.Run("type GameCanvas/ChatBox/Box/Input " + code);
                client.Run("click GameCanvas/ChatBox/Box/Send");
            }
            // The first packet received must be the one for hoacuc, which the templates' MapList
            // ties to map id 2, so the empty and unknown codes typed before it sent nothing; its
            // fields are code 7, subtype byte 7, a false flag, then 2.
            GSPacketIn byCode = client.Received();
            Assert.Equal(new object[] { 7, (byte)7, false, 2 }, new object[] { byCode.Code, byCode.ReadByte(), byCode.ReadBoolean(), byCode.ReadInt() });

            client.Reply(ePacketType.CHARACTER, 22, 2, 1, "Làng Aru", 2, "Đồi hoa cúc");
            client.Until(() => client.Shows(Left + "Capsule/Maps/CapsuleRow(Clone)[0]/Label: Làng Aru"));
            client.Frames(10);
            // The list is answered again and row 0's label is awaited, so the click lands on a row
            // that is in place.
            client.Run("click " + Left + "Capsule/Maps/CapsuleRow(Clone)[0]");
            GSPacketIn go = client.Next(7, 7);
            // Clicking a row sends the same 7/7 request as typing a code, here carrying id 1 from
            // the row's id-name pair.
            Assert.Equal(new object[] { false, 1 }, new object[] { go.ReadBoolean(), go.ReadInt() });
            Assert.Contains("GameCanvas/Loading/Text: Đang tải...", client.Show());

            // Messages 0, 103 and 24 make the same map change as WorldTests.Map and MapInfo; here
            // 103 names map id 2 with a two-row tile grid sent as UTF-8 bytes.
            client.Message(0);
            client.Message(103, 2, 0, 0, "{\"WayPoints\":[]}", 0, "Đồi hoa cúc", 1, Encoding.UTF8.GetBytes("0000\n1111"));
            // This map info starts with an NPC count of 0 and lists one monster at 8,1, so seeing
            // it at 8,1 shows the new map was built.
            client.Message(24, (sbyte)0, (sbyte)1, true, false, false, false, false, 1, 22, (sbyte)0, 200L, 200L, 1, 10L, 10L, 8f, 1f, 2, 0, true, 3, 0);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Body: (skeleton KhungLong) at 8,1"));
            // Gohan from the old map must be gone and the loading overlay hidden.
            Assert.DoesNotContain(client.Show(), line => line.StartsWith("World/Npcs/") || line.StartsWith("GameCanvas/Loading"));
        }
    }

    [Fact]
    public void TheZoneAndEventListsSendTheirRowsChoice()
    {
        using (Client client = ZoneTests.InMap())
        {
            // M asks with 0/16; clicking the second zone row sends 0/17 with that row's id 2 and
            // brings up the loading text.
            Key(client, "M");
            client.Next(0, 16);
            client.Reply(ePacketType.CHARACTER, 16, 2, 1, "Khu 1", 2, "Khu 2");
            client.Until(() => client.Shows(Left + "ChangeZone/Zones/ZoneRow(Clone)[1]/Label: Khu 2"));
            client.Run("click " + Left + "ChangeZone/Zones/ZoneRow(Clone)[1]");
            Assert.Equal(2, client.Next(0, 17).ReadInt());
            Assert.Contains("GameCanvas/Loading/Text: Đang tải...", client.Show());

            // The event list comes as an NPC_INTERACT reply, not CHARACTER; clicking row 0 sends
            // 7/8 with its id 5.
            client.Reply(ePacketType.NPC_INTERACT, (byte)NpcInteractPacketType.EVENT_LIST, 2, 5, "Đảo Kame", 6, "Trại Độc Nhãn");
            client.Until(() => client.Shows(Left + "EventList/Events/EventRow(Clone)[1]/Label: Trại Độc Nhãn"));
            client.Run("click " + Left + "EventList/Events/EventRow(Clone)[0]");
            Assert.Equal(5, client.Next(7, 8).ReadInt());
        }
    }

    [Fact]
    public void WaypointKeysAndAGateAskForTheNextMap()
    {
        using (Client client = ZoneTests.InMap())
        {
            // Return with no gate and no target, and J during a map change, send nothing. The waypoint
            // keys wait 300 ms of the clock after each press.
            Key(client, "Return");
            // Message 116 with true marks the map change during which J must send nothing, and
            // false ends it.
            client.Message(116, true);
            client.Frames(1);
            Key(client, "J");
            client.Message(116, false);
            // J, K and L each send packet 7 with subtype byte 1 and the key's index 0, 1 or 2; the
            // 310 ms sleep clears the wait between presses.
            string[] keys = { "J", "K", "L" };
            for (int i = 0; i < keys.Length; i++)
            {
                Thread.Sleep(310);
                Key(client, keys[i]);
                // Reading the first packet here also shows that the Return and J presses before it
                // sent nothing.
                GSPacketIn waypoint = client.Received();
                Assert.Equal(new[] { 7, 1, i }, new[] { waypoint.Code, waypoint.ReadByte(), waypoint.ReadInt() });
            }

            // One waypoint box from 2,0 to 4,3 leads to Đồi hoa cúc, and the character stands at
            // 2.5,1 from CharInfo, inside that box, so Return finds the gate.
            client.Message(103, 1, 0, 0, "{\"WayPoints\":[{\"MinX\":2,\"MinY\":0,\"MaxX\":4,\"MaxY\":3,\"Name\":\"Đồi hoa cúc\"}]}", 0, "Làng Aru", 1,
                Encoding.UTF8.GetBytes("0000\n1111"));
            client.Until(() => client.Shows("Map/Làng Aru/Gate(Clone)/Đồi hoa cúc/Text: Đồi hoa cúc"));
            Key(client, "Return");
            GSPacketIn next = client.Next(7, 0);
            // The gate request carries false, the gate's name, the character's x 2.5 and y 1, then
            // false.
            Assert.Equal(new object[] { false, "Đồi hoa cúc", 2.5f, 1f, false },
                new object[] { next.ReadBoolean(), next.ReadString(), next.ReadFloat(), next.ReadFloat(), next.ReadBoolean() });
        }
    }

    [Fact]
    public void TheReviveWishAndBlindBagChoicesSendTheirRequests()
    {
        using (Client client = ZoneTests.InMap())
        {
            // Subtype 47 opens a dialog with one revive button and no close button; clicking it
            // sends 0/23.
            client.Reply(ePacketType.CHARACTER, 47, "Bạn đã bị hạ gục");
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)/Text: Hồi sinh"));
            Assert.DoesNotContain("Dialog/Panel/Close/Text: X", client.Show());
            client.Run("click Dialog/Panel/Buttons/Button(Clone)");
            client.Next(0, 23);

            // The wish and bag replies carry a title, a count of 2 and id-name pairs; clicking the
            // second button sends its id, 2 as 0/33 for the wish and 3 as 0/34 for the bag.
            client.Reply(ePacketType.CHARACTER, 48, "Chọn điều ước", 2, 1, "Giàu sang", 2, "Mạnh mẽ");
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)[1]/Text: Mạnh mẽ"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[1]");
            Assert.Equal(2, client.Next(0, 33).ReadInt());

            client.Reply(ePacketType.CHARACTER, 49, "Chọn túi mù", 2, 1, "Túi thường", 3, "Túi hiếm");
            client.Until(() => client.Shows("Dialog/Panel/Buttons/Button(Clone)[1]/Text: Túi hiếm"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[1]");
            Assert.Equal(3, client.Next(0, 34).ReadInt());
        }
    }
}
