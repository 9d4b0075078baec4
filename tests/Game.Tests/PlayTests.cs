/*
 * Checks combat, movement and targeting in a map: server MESSAGE commands put damage, stats, focus
 * and effects on screen, and key presses become move, talk and attack requests. Each test starts
 * from ZoneTests.InMap, feeds commands with Message, and asserts on the lines Show returns or on
 * the frames the client sends. Positions such as 10,1.15 and 2.6,1 are where the shown objects
 * stand. Tests where a key must send nothing read the next frame with Received after a move key,
 * so any other frame before the move fails them.
 */
using System.Threading;
using Game.Base.Packets;
using Xunit;

public class PlayTests
{
    [Fact]
    public void AttacksShowTheirDamageBallsAndEffectsAndTheFocusIsNamed()
    {
        using (Client client = ZoneTests.InMap())
        {
            // The skill's look comes from its template: a ball to the monster, its hit effect there.
            client.Message(4, 1, 1, 1, 21);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Body/Shoot-dame-1: (sprite Ball) at 10,1.15"));

            // Doubles in these commands go out as eight bytes through WriteDouble; the 15 shows as
            // damage text over the hero.
            client.Message(13, 21, 15, 85.0);
            client.Until(() => client.Shows("World/Characters/hero/Spine/TextEffect(Clone)/Text: 15"));
            client.Message(12, 21, 1, 70.0, 40.0);
            client.Until(() => client.Shows("GameCanvas/HPBar/statValue: 70/100"));
            Assert.Contains("GameCanvas/MPBar/statValue: 40/50", client.Show());

            client.Message(25, 21);
            client.Until(() => client.Shows("GameCanvas/NameText: Khủng long\n200"));
            // The sbyte cast makes Reply write a single byte; a plain 0 would go out as a
            // four-byte int.
            client.Message(26, (sbyte)0);
            client.Until(() => client.Shows("GameCanvas/NameText: hero"));

            client.Message(40, 1, 21, "Troi", 2000);
            client.Until(() => client.Shows("World/Mobs/Khủng long/Troi: (sprite Ball) at 10,1.15"));
        }
    }

    [Fact]
    public void SkillsAndAPetOfWhatIsNotInTheZoneAreLeftAsideAndABindingShowsOnItsMonster()
    {
        using (Client client = ZoneTests.InMap())
        {
            // Bulma's skills on monster 99, which is not in the zone; a pet and a binding of player 77, who is not.
            client.Message(34, 2, 99, 1, 1, 100);
            client.Message(35, 2, 99, 1, 1, 100);
            client.Message(36, 2, 99, 1, 1, 100);
            client.Message(60, 77, 1, 5);
            client.Message(40, 77, 21, "Troi", 2000);
            // Errors holds what went to Console.Error while the client ran, where the engine's
            // logged exceptions land, so none of the five commands about absent objects may have
            // thrown.
            client.Until(() => client.Shows("World/Mobs/Khủng long/Troi: (sprite Ball) at 10,1.15"));
            Assert.DoesNotContain("Exception", client.Errors);
        }
    }

    [Fact]
    public void ArrowKeysMoveTheCharacterAndSendItsPositionButNotWhileAnInputIsSelected()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Run("key RightArrow");
            GSPacketIn move = client.Next(7, 2);
            // The move frame holds a byte 0 and then the hero's new x and y as floats.
            Assert.Equal(new object[] { (byte)0, 2.6f, 1f }, new object[] { move.ReadByte(), move.ReadFloat(), move.ReadFloat() });
            Assert.Contains("World/Characters/hero/Spine: (skeleton) at 2.6,1", client.Show());

            // Typing into Login/Username leaves that input selected, so the arrow must not move
            // the hero even after five more frames.
            client.Run("type Login/Username hero");
            client.Run("key RightArrow");
            client.Frames(5);
            Assert.Contains("World/Characters/hero/Spine: (skeleton) at 2.6,1", client.Show());
        }
    }

    [Fact]
    public void TabNamesTheNextTargetAndReturnWalksToItThenTalksOrAttacks()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Run("key Tab");
            client.Until(() => client.Shows("GameCanvas/NameText: Ông Gohan"));
            client.Run("key Return");
            // Return walks the hero to the NPC first, so the hero stands at 3.1,1 when the talk
            // request with NPC id 1 goes out.
            Assert.Equal(1, client.Next(9, 0).ReadInt());
            Assert.Contains("World/Characters/hero/Spine: (skeleton) at 3.1,1", client.Show());

            // Tab steps through the targets in turn: the NPC, the magic tree, then the monster,
            // named with 200 on a second line.
            client.Run("key Tab");
            client.Until(() => client.Shows("GameCanvas/NameText: Đậu thần"));
            client.Run("key Tab");
            client.Until(() => client.Shows("GameCanvas/NameText: Khủng long\n200"));
            client.Run("key Return");
            // Return on a monster sends the attack 7/4 with its id 21 in place of a talk.
            Assert.Equal(21, client.Next(7, 4).ReadInt());
        }
    }

    [Fact]
    public void SkillKeyAttacksAMonsterAndNothingDuringItsCooldown()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Run("key Alpha1");
            // The skill key sends 7/9 with the int 7 first, then the attack 7/4 on monster 21.
            Assert.Equal(7, client.Next(7, 9).ReadInt());
            Assert.Equal(21, client.Next(7, 4).ReadInt());

            // After 350 ms the skill still cools down: the first frame after the second Alpha1
            // must be LeftArrow's move, so that key sent nothing.
            Thread.Sleep(350);
            client.Run("key Alpha1");
            client.Run("key LeftArrow");
            GSPacketIn next = client.Received();
            Assert.Equal(new[] { 7, 2 }, new[] { next.Code, next.ReadByte() });
        }
    }

    [Fact]
    public void SkillKeyGoesToTheSelectedMonsterNotTheLastOneHit()
    {
        using (Client client = ZoneTests.InMap())
        {
            // Tab is pressed again on each try until the monster showing 200 is named, since each
            // press moves to the next target.
            client.Until(() => { client.Run("key Tab"); client.Frames(1); return client.Shows("GameCanvas/NameText: Khủng long\n200"); });
            client.Run("key Return");
            Assert.Equal(21, client.Next(7, 4).ReadInt());

            // Command 24 adds a second Khủng long with id 22 and 150 in its long fields; each
            // field's width follows its cast or suffix.
            client.Message(24, (sbyte)0, (sbyte)1, true, false, false, false, false, 1, 22, (sbyte)0, 150L, 150L, 1, 10L, 10L, 12f, 1f, 2, 0, true, 3, 0);
            client.Until(() => { client.Run("key Tab"); client.Frames(1); return client.Shows("GameCanvas/NameText: Khủng long\n150"); });
            client.Run("key Alpha1");
            client.Next(7, 9);
            // The skill goes to 22, the one selected, not to 21 that Return hit, and the selection
            // stays on it.
            Assert.Equal(22, client.Next(7, 4).ReadInt());
            Assert.Contains("GameCanvas/NameText: Khủng long\n150", client.Show());
        }
    }

    [Fact]
    public void ASkillGoesToTheSelectedPlayerButAutoPlayTakesAMonster()
    {
        using (Client client = ZoneTests.InMap())
        {
            client.Message(107, Client.Json(ZoneTests.Bulma));
            client.Run("key Tab");
            client.Until(() => client.Shows("GameCanvas/NameText: Bulma"));
            client.Run("key Alpha1");
            client.Next(7, 9);
            Assert.Equal(2, client.Next(7, 5).ReadInt());
        }
        // A second client starts with the game's statics reset, so nothing from the first block
        // carries over.
        using (Client client = ZoneTests.InMap())
        {
            client.Message(107, Client.Json(ZoneTests.Bulma));
            client.Run("key Tab");
            client.Until(() => client.Shows("GameCanvas/NameText: Bulma"));
            // Command 46 with true turns auto play on, and its attack takes monster 21 even though
            // Bulma is selected.
            client.Message(46, true);
            Assert.Equal(7, client.Next(7, 9).ReadInt());
            Assert.Equal(21, client.Next(7, 4).ReadInt());
        }
    }
}
