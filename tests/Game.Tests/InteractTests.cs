/*
 * Covers interaction with another player: targeting, the interaction panel, item exchange and PvP
 * challenges. WithPartner puts Bulma, Id 2, into the map with message 107 and fills the bag with a
 * shirt and five beans. It waits on the health button count so the bag frame has been applied.
 * Exchange replies use EXCHANGE and outgoing code 10; PvP uses CHARACTER subtypes 26, 27, 35 and
 * 36 together with raw message 47.
 */
using System;
using Game.Base.Packets;
using UnityEngine;
using Xunit;

public class InteractTests
{
    private const string Panel = "GameCanvas/Inventory/Left/CharacterInterract/";
    private const string List = "GameCanvas/Inventory/Left/ExchangeList/";
    private const string Exchange = "GameCanvas/Inventory/Right/Exchange/";

    // In the map with the other player Bulma (2) and a bag of a shirt (101) and five beans (102).
    private static Client WithPartner()
    {
        Client client = ZoneTests.InMap();
        client.Message(107, Client.Json(ZoneTests.Bulma));
        // The shirt (template 1) is at place 10 and the five beans (template 2) at place 11. The
        // slot names used below, such as _10_10 and _11_11, follow these places.
        InventoryTests.Items(client, 0, 20, new[] { 101, 1, 1, 10, 0, 0 }, new[] { 102, 2, 5, 11, 0, 0 });
        client.Until(() => client.Shows("GameCanvas/HealthButton/Text: 5"));
        return client;
    }

    [Fact]
    public void ReachingTheOtherPlayerOffersTheInteractionPanelWithItsNameAndActions()
    {
        using (Client client = WithPartner())
        {
            // Tab targets the other player and Return goes to it. The action button appears only
            // after that.
            client.Run("key Tab");
            client.Until(() => client.Shows("GameCanvas/NameText: Bulma"));
            client.Run("key Return");
            client.Until(() => client.Shows("GameCanvas/ActionButton/Text: Tương tác"));
            client.Run("click GameCanvas/ActionButton");
            client.Until(() => client.Shows(Panel + "Caption: Tương tác với \nBulma"));
            // While the interaction panel is open, the action button is hidden.
            Assert.DoesNotContain("GameCanvas/ActionButton/Text: Tương tác", client.Show());

            string[] buttons = { "Exchange", "Pvp", "AddFriend", "InviteGuild" };
            // The code and subtype expected for each panel button: exchange 10/0, PvP 0/26, add
            // friend 11/0, guild invite 6/4. Each one carries the target Id 2.
            int[][] sent = { new[] { 10, 0 }, new[] { 0, 26 }, new[] { 11, 0 }, new[] { 6, 4 } };
            for (int i = 0; i < buttons.Length; i++)
            {
                client.Run("click " + Panel + buttons[i]);
                Assert.Equal(2, client.Next(sent[i][0], sent[i][1]).ReadInt());
            }
        }
    }

    [Fact]
    public void AnExchangeMovesItemsToTheGiveBagAndBackLocksWithTheGoldTypedAndShowsTheOffer()
    {
        using (Client client = WithPartner())
        {
            // Select sets the partner directly, before the type 1 reply that opens the exchange
            // under its Guid.
            InventoryManager.Instance.Panel_CharacterInterract.GetComponent<CharInteractInfo>().Select(2, "Bulma");
            client.Reply(ePacketType.EXCHANGE, 1, new Guid("00000000-0000-0001-0000-000000000002"));
            client.Until(() => client.Shows(List + "Scroll/Content/EXCHANGE_LEFT_LIST_11_11/TxtCount: 5"));

            InventoryTests.Buttons(client, List + "Scroll/Content/EXCHANGE_LEFT_LIST_11_11", List);
            // The list popup's only button moves the beans into give slot 0 and out of the list.
            // The shirt then goes into give slot 1, whose cancel button sends it back to the list.
            client.Run("click " + List + "Button(Clone)");
            client.Until(() => client.Shows(Exchange + "Mine/Give_0/TxtCount: 5"));
            Assert.DoesNotContain(List + "Scroll/Content/EXCHANGE_LEFT_LIST_11_11/TxtCount: 5", client.Show());
            InventoryTests.Buttons(client, List + "Scroll/Content/EXCHANGE_LEFT_LIST_10_10", List);
            client.Run("click " + List + "Button(Clone)");
            Assert.Equal(new[] { "Hủy" }, InventoryTests.Buttons(client, Exchange + "Mine/Give_1", Exchange));
            client.Run("click " + Exchange + "Button(Clone)");
            client.Until(() => client.Shows(List + "Scroll/Content/EXCHANGE_LEFT_LIST_10_10/TxtName: Áo vải "));

            // Non-numeric gold must not lock. The second Lock sends type 3 with the Guid, the gold
            // 1000, an item count of 1 and the beans' Id 102, because the shirt was taken back.
            client.Run("type " + Exchange + "Gold abc");
            client.Run("click " + Exchange + "Lock");
            client.Run("type " + Exchange + "Gold 1000");
            client.Run("click " + Exchange + "Lock");
            GSPacketIn locked = client.Next(10, 3);
            locked.ReadGuid();
            Assert.Equal(new[] { 1000, 1, 102 }, new[] { locked.ReadInt(), locked.ReadInt(), locked.ReadInt() });

            byte[] offer = Client.Json("[{\"Id\":301,\"TemplateId\":1,\"Count\":1,\"StrengthenLevel\":1},{\"Id\":302,\"TemplateId\":2,\"Count\":4}]");
            // The partner's offer is a type 3 reply with gold 500 and item JSON; StrengthenLevel 1
            // shows as (+1) in the name. The partner tab hides every Mine/ line.
            client.Reply(ePacketType.EXCHANGE, 3, 500, offer);
            client.Run("click " + Exchange + "PartnerTab");
            client.Until(() => client.Shows(Exchange + "Partner/Rev_1/TxtCount: 4"));
            Assert.Contains(Exchange + "Partner/Rev_0/TxtName: Áo vải (+1)", client.Show());
            Assert.Contains(Exchange + "Partner/RevGold: 500", client.Show());
            Assert.DoesNotContain(client.Show(), line => line.StartsWith(Exchange + "Mine/"));

            client.Run("click " + Exchange + "Finish");
            // Finish sends type 4.
            client.Next(10, 4);
        }
    }

    [Fact]
    public void AnAcceptedRequestOpensTheExchangeAndCancelOrEscapeEndsIt()
    {
        using (Client client = WithPartner())
        {
            // A type 0 request from Id 2 opens a dialog, and accepting it sends type 1 with Id 2.
            client.Reply(ePacketType.EXCHANGE, 0, 2, "Bulma");
            client.Until(() => client.Shows("Dialog/Panel/Message: Bulma muốn giao dịch với bạn"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            Assert.Equal(2, client.Next(10, 1).ReadInt());

            // This runs twice, ending the exchange first with the Cancel button and then with
            // Escape. Each run must send type 2, hide the panel and clear ExchangeId; ten frames
            // pass before the input.
            for (int i = 0; i < 2; i++)
            {
                client.Reply(ePacketType.EXCHANGE, 1, Guid.NewGuid());
                client.Until(() => client.Shows(Exchange + "Cancel/Text: Hủy"));
                client.Frames(10);
                client.Run(i == 0 ? "click " + Exchange + "Cancel" : "key Escape");
                client.Next(10, 2);
                client.Until(() => !client.Shows(Exchange + "Cancel/Text: Hủy"));
                Assert.Equal(Guid.Empty, Character.Instance.CharInteract.ExchangeId);
            }
        }
    }

    [Fact]
    public void APvpInvitationIsAcceptedAndTheMatchCallFacesCountsDownAndItsNoticeCancels()
    {
        using (Client client = WithPartner())
        {
            // A PvP invitation is CHARACTER type 26, and accepting it sends type 27 with the
            // inviter's Id 2.
            client.Reply(ePacketType.CHARACTER, 26, 2, "Bulma");
            client.Until(() => client.Shows("Dialog/Panel/Message: Bulma mời bạn thách đấu"));
            client.Run("click Dialog/Panel/Buttons/Button(Clone)[0]");
            Assert.Equal(2, client.Next(0, 27).ReadInt());

            // Message 47 with 1 and -1 flips the hero's Spine to an x scale of -1. The client then
            // sends 35, carrying Id 2, and then 36.
            client.Message(47, 1, -1);
            client.Until(() => client.Shows("GameCanvas/PetTips/Bubble/Text: Chuẩn bị vào trận dấu"));
            Assert.Equal(-1f, HostConsole.Find("World/Characters/hero/Spine").transform.localScale.x);
            Assert.Equal(2, client.Next(0, 35).ReadInt());
            client.Next(0, 36);

            // Message 47 with 2 and 30 shows a 30s countdown. Its Cancel sends 35 with Id 2 and
            // removes the notice.
            client.Message(47, 2, 30);
            client.Until(() => client.Shows("GameCanvas/PvpNotice/Countdown: 30s"));
            client.Run("click GameCanvas/PvpNotice/Cancel");
            Assert.Equal(2, client.Next(0, 35).ReadInt());
            Assert.DoesNotContain("GameCanvas/PvpNotice/Cancel/Text: Hủy", client.Show());
        }
    }
}
