/*
 * Checks how the game is lost: enemies that touch the player cost him health until he dies, and a
 * robber that gets back to the grass ends the game. After that, R starts a new game.
 */
using UnityEngine;
using Xunit;

// The graveyard border keeps enemies off the player where he starts, unless one is placed on him.
public class LosingTests
{
    /// <summary>
    /// Gives the name of the state last passed to the object's Animator.Play.
    /// </summary>
    static string State(string name)
    {
        return Play.Find(name).GetComponent<Animator>().state;
    }

    [Fact]
    public void EnemiesThatTouchThePlayerHurtHimTillHeDies()
    {
        Play.Graveyard();
        Play.Run("3.1");
        // A robber placed on the player takes 20 HP, from 100 to 80, and is gone within 0.1
        // seconds.
        Play.Place("Enemy_Graverobber(Clone)", -2.4f, -1);
        string screen = Play.Run("0.1", "look");
        Assert.Contains("\"HP: 80\"", screen);
        Assert.Contains("Tilemap - Grass Border (0.75, 0.35) hidden", screen);
        Assert.Contains("Tilemap - Graveyard Border (-2.10, -1.10) hidden", screen);
        Assert.Null(Play.Find("Enemy_Graverobber(Clone)"));
        // After 3.1 + 0.1 + 27 = 30.2 seconds a raider has spawned, ready to be moved.
        Play.Run("27");
        Play.Place("Enemy_Raider(Clone)", -1.7f, 0);
        Play.Run("1");
        Assert.Equal("Raider1_Returning", State("Enemy_Raider(Clone)"));
        // A raider on the player costs 30, from 80 to 50. The 50 taken below uses up the rest.
        Play.Place("Enemy_Raider(Clone)", -2.4f, -1);
        Assert.Contains("\"HP: 50\"", Play.Run("0.1", "look"));
        Play.Find("Player").GetComponent<Player_Manager>().PlayerLoseHealth(50);
        // After death, neither the arrows nor Space move the player from -2.5 or throw a bone.
        Assert.Contains("Game Over", Play.Run("0.1", "1 RightArrow", "0.02 Space", "1"));
        Assert.Equal("Player_Death", State("Player"));
        Assert.Equal(-2.5, Play.Position("Player").x, 2);
        Assert.Null(Play.Find("Bone_Thrown(Clone)"));
    }

    [Fact]
    public void ARobberBackOnTheGrassEndsTheGameAndRStartsAgain()
    {
        Play.Graveyard();
        Play.Run("3.1");
        // A robber placed near the player turns back. It needs between 10.5 and 11 seconds to get
        // past x = 0 and end the game.
        Play.Place("Enemy_Graverobber(Clone)", -1.7f, -0.5f);
        Play.Run("1");
        Assert.Equal("Robber_returning", State("Enemy_Graverobber(Clone)"));
        Assert.DoesNotContain("Game Over", Play.Run("10.5"));
        Assert.True(Play.Position("Enemy_Graverobber(Clone)").x > 0);
        Assert.Contains("Game Over", Play.Run("0.5"));
        Vector3 robber = Play.Position("Enemy_Graverobber(Clone)");
        // Once the game is over, the robber stays where it is and the arrows no longer move the
        // player.
        Play.Run("1.5 RightArrow");
        Assert.Equal(robber, Play.Position("Enemy_Graverobber(Clone)"));
        Assert.Equal(-2.5, Play.Position("Player").x, 2);
        Assert.Null(Play.Find("Restart_Text"));
        // Restart_Text appears between 1.5 and 1.9 seconds after Game Over.
        Play.Run("0.4");
        Assert.NotNull(Play.Find("Restart_Text"));
        Play.Run("3");
        Assert.InRange(Play.Position("Game_Over_Image").y, 0.4, 0.5);
        // After Game Over, Escape does not pause, but R starts a new game with no enemies and the
        // score and HP reset.
        Assert.DoesNotContain("Paused", Play.Run("0.02 Escape"));
        string screen = Play.Run("0.02 R", "look");
        Assert.Contains("\"Score: 0\"", screen);
        Assert.Contains("\"HP: 100\"", screen);
        Assert.DoesNotContain("Enemy", screen.Replace("Enemy_Spawn_Manager", ""));
        Assert.DoesNotContain("Game_Over_Image", screen);
        Play.Run("3.1 RightArrow");
        Assert.NotNull(Play.Find("Enemy_Graverobber(Clone)"));
        Assert.Equal(-2.5 + 3.1, Play.Position("Player").x, 1);
    }
}
