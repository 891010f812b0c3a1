/*
 * Checks the fighting rules by playing whole games through Play. The player's bones flash, hurt
 * and then kill enemies for score. Score lights the icons for the two defences and pays for them.
 * Each defence sends its own weapon at an enemy, and an enemy that walks into a defence wrecks it.
 * Every test begins with Play.Graveyard so its scene is fresh. The enemy spawner is removed where
 * a new arrival would upset counts or positions, and enemies are moved with Place onto the line
 * the bones or weapons take.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
    // The player's bones fly along y = x / 2 + 0.35 from where he starts; an enemy placed on it meets them.
    [Fact]
    public void BonesHurtFlashAndKillEnemiesForScore()
    {
        Play.Graveyard();
        // StartTests shows the first robber appearing between 2.96 and 3.02 seconds, so after 3.1
        // seconds there is one for Place to move onto the bone line, at x = 0 and y = 0 / 2 +
        // 0.35.
        Play.Run("3.1");
        Play.Place("Enemy_Graverobber(Clone)", 0, 0.35f);
        Renderer robber = Play.Find("Enemy_Graverobber(Clone)").GetComponent<Renderer>();
        Play.Run("0.02 Space", "2.1");
        Assert.Equal(new Color(1, 0, 0), robber.material.color);
        Assert.Null(Play.Find("Bone_Thrown(Clone)"));
        // The robber turns white again 0.3 seconds later, so the red is only a short flash.
        Play.Run("0.3");
        Assert.Equal(Color.white, robber.material.color);
        // The robber lives through two hits, and the score stays 0 after them. The third bone
        // kills it and adds 20.
        Play.Run("0.02 Space", "2");
        Assert.NotNull(Play.Find("Enemy_Graverobber(Clone)"));
        Assert.Contains("\"Score: 0\"", Play.Run("look"));
        Play.Run("0.02 Space", "2");
        Assert.Null(Play.Find("Enemy_Graverobber(Clone)"));
        Assert.Contains("\"Score: 20\"", Play.Run("look"));

        // About 9.6 seconds have passed by now, and 21 more take the game past 30 seconds, when
        // StartTests sees the first raider.
        Play.Run("21");
        // The spawner goes first, so that no new enemy arrives once the old ones are gone.
        Play.Remove("Enemy_Spawn_Manager");
        Play.Remove("Enemy_Graverobber(Clone)");
        Play.Place("Enemy_Raider(Clone)", 3.5f, 2.1f);
        // Seven bones, 2 seconds apart, leave the raider standing with the score unchanged. The
        // eighth bone kills it and adds 25, taking the score from 20 to 45.
        for (int bone = 1; bone < 8; bone++)
        {
            Play.Run("0.02 Space", "2");
        }
        Play.Run("4");
        Assert.NotNull(Play.Find("Enemy_Raider(Clone)"));
        Assert.Contains("\"Score: 20\"", Play.Run("look"));
        Play.Run("0.02 Space", "4");
        Assert.Null(Play.Find("Enemy_Raider(Clone)"));
        Assert.Contains("\"Score: 45\"", Play.Run("look"));
    }

    [Fact]
    public void ScoreLightsTheIconsAndBuildsDefencesOnFreeCells()
    {
        Play.Graveyard();
        // A score of 80 lights only the bat cave icon; at 180 both icons are lit.
        Play.UI().AddScore(80);
        Assert.NotNull(Play.Find("Batcave_Icon_Active"));
        Assert.Null(Play.Find("Tombstone_Icon_Active"));
        Play.UI().AddScore(100);
        Assert.NotNull(Play.Find("Tombstone_Icon_Active"));
        // The first Alpha1 builds a cave on the player's cell at (-2.5, -1) and costs 80, leaving
        // 100. The second Alpha1 and the Alpha2 build nothing, although 100 would pay for either,
        // because that cell is taken.
        Play.Run("0.02 Alpha1", "0.1", "0.02 Alpha1", "0.02 Alpha2");
        Assert.Equal(1, Play.Count("Defense_Batcave(Clone)"));
        Assert.Equal(0, Play.Count("Defense_Tombstone(Clone)"));
        Assert.Equal(new Vector3(-2.5f, -1, 0), Play.Position("Defense_Batcave(Clone)"));
        Assert.Equal(100, Play.UI().score);
        // After 0.6 seconds to the right the player is at about -1.9, in the cell that starts at
        // -2. The tombstone is built at (-2, -1) and costs the whole 100.
        Play.Run("0.6 RightArrow", "0.02 Alpha2");
        Assert.Equal(new Vector3(-2, -1, 0), Play.Position("Defense_Tombstone(Clone)"));
        Assert.Contains("\"Score: 0\"", Play.Run("look"));
        Assert.Null(Play.Find("Batcave_Icon_Active"));
        Assert.Null(Play.Find("Tombstone_Icon_Active"));
        // With the score at 0, Alpha1 builds nothing on the next free cell.
        Play.Run("0.6 RightArrow", "0.02 Alpha1");
        Assert.NotNull(Play.Find("Defense_Tombstone(Clone)").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1, Play.Count("Defense_Batcave(Clone)"));
    }

    // A defence built where the player starts sees along y = x / 2 + 0.5 and sends its weapon along y = x / 2 + 0.575.
    [Fact]
    public void ABatCaveSendsBatsAtARobberInSightTillItDiesForFiveThenStops()
    {
        Play.Graveyard();
        Play.Run("3.1");
        Play.Remove("Enemy_Spawn_Manager");
        Play.UI().AddScore(80);
        // Since 3 / 2 + 0.5 = 2, the robber stands on the cave's line of sight.
        Play.Place("Enemy_Graverobber(Clone)", 3, 2);
        // No bat comes out in the first 1.9 seconds. By 2.1 seconds the first bat is out, just
        // right of the cave at -2.5.
        Play.Run("0.02 Alpha1", "1.9");
        Assert.Null(Play.Find("Defense_Bat(Clone)"));
        Play.Run("0.2");
        Assert.Equal(-2.15, Play.Position("Defense_Bat(Clone)").x, 0.1);
        Play.Run("3.5");
        Assert.Equal(2, Play.Count("Defense_Bat(Clone)"));
        // The score after the kill is 5, because the cave used up the 80 and a bat's kill is worth
        // 5, unlike the 20 a bone kill gives.
        Play.Run("14");
        Assert.Null(Play.Find("Enemy_Graverobber(Clone)"));
        Assert.Equal(5, Play.UI().score);
        // With its target gone the cave sends no more bats, and within 6 seconds the bats already
        // out are gone too.
        Play.Run("6");
        Assert.Null(Play.Find("Defense_Bat(Clone)"));
    }

    [Fact]
    public void ATombstoneSendsGhostsThatHauntThenFlyOffAboveFour()
    {
        Play.Graveyard();
        Play.Run("3.1");
        Play.Remove("Enemy_Spawn_Manager");
        Play.UI().AddScore(100);
        Play.Place("Enemy_Graverobber(Clone)", 3, 2);
        Enemy_Graverobber robber = Play.Find("Enemy_Graverobber(Clone)").GetComponent<Enemy_Graverobber>();
        // The tombstone uses up the 100, and its ghost is out within 2.1 seconds.
        Play.Run("0.02 Alpha2", "2.1");
        Assert.NotNull(Play.Find("Defense_Ghost(Clone)"));
        Play.Run("5");
        Assert.Equal(0.75f, robber._speedModifier);
        Assert.Equal(new Color(0, 1, 0), robber.GetComponent<Renderer>().material.color);
        Play.Remove("Enemy_Graverobber(Clone)");
        // The ghost is still there 7 seconds after the robber is gone, and it has left 6 seconds
        // after that.
        Play.Run("7");
        Assert.NotNull(Play.Find("Defense_Ghost(Clone)"));
        Play.Run("6");
        Assert.Null(Play.Find("Defense_Ghost(Clone)"));
    }

    [Fact]
    public void AnEnemyThatWalksIntoADefenceWrecksIt()
    {
        Play.Graveyard();
        Play.Run("3.1");
        Play.UI().AddScore(80);
        // The player walks to about -0.9 and builds there. Then he steps up off the cave before
        // the robber is placed beside it.
        Play.Run("1.6 RightArrow", "0.02 Alpha1", "1 UpArrow");
        Play.Place("Enemy_Graverobber(Clone)", -0.5f, -0.75f);
        Play.Run("1");
        Assert.Null(Play.Find("Defense_Batcave(Clone)"));
    }
}
