/*
 * Checks the first steps of play through Play. Before Play is clicked the scene has a Play button
 * at the origin, and clicking it shows the score and HP. Other tests cover moving and how the
 * animation states follow, the bone-throw timing, the timing of robbers, raiders and waves, the
 * build highlight, the pause and how unreadable lines are handled. A command gives seconds of play
 * and the keys held during them.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void PlayOpensTheGraveyard()
    {
        Scenes.Setup();
        Assert.Contains("Play (0.00, 0.00)", Play.Run("look"));
        string screen = Play.Run("click Play", "look");
        Assert.Contains("\"Score: 0\"", screen);
        Assert.Contains("\"HP: 100\"", screen);
        Assert.DoesNotContain("Play (", screen);
    }

    [Fact]
    public void ArrowsAndLettersMoveThePlayerAndPlayTheRunThenStaticState()
    {
        Play.Graveyard();
        // One second to the right takes the player from -2.5 to -1.5, so he moves 1 unit each
        // second.
        Play.Run("1 RightArrow");
        Assert.Equal(-1.5, Play.Position("Player").x, 2);
        Assert.Equal("Run E", Play.Find("Player").GetComponent<Animator>().state);
        // With two keys held the move is along the diagonal: each axis changes by 0.5 × 0.7071.
        Play.Run("0.5 W A");
        Assert.Equal(-1.5 - 0.5 * 0.7071, Play.Position("Player").x, 2);
        Assert.Equal(-1 + 0.5 * 0.7071, Play.Position("Player").y, 2);
        Assert.Equal("Run NW", Play.Find("Player").GetComponent<Animator>().state);
        // A short step with no keys leaves the last direction in the Static state.
        Play.Run("0.02");
        Assert.Equal("Static NW", Play.Find("Player").GetComponent<Animator>().state);
    }

    [Fact]
    public void SpaceThrowsABoneUpRightOnceEveryAttackRate()
    {
        Play.Graveyard();
        // The bone leaves between 0.28 and 0.32 seconds after Space is pressed.
        Play.Run("0.02 Space", "0.26");
        Assert.Equal("Player_Throwing", Play.Find("Player").GetComponent<Animator>().state);
        Assert.Null(Play.Find("Bone_Thrown(Clone)"));
        Play.Run("0.04");
        Assert.Equal(-2.3, Play.Position("Bone_Thrown(Clone)").x, 1);
        // Holding Space for 1 second throws no second bone. The bone is at x = -1.3, and -1.3 / 2
        // + 0.35 = -0.3, so it is on the player's throw line.
        Play.Run("1 Space");
        Assert.Equal(1, Play.Count("Bone_Thrown(Clone)"));
        Assert.Equal(-1.3, Play.Position("Bone_Thrown(Clone)").x, 1);
        Assert.Equal(-0.3, Play.Position("Bone_Thrown(Clone)").y, 1);
        Play.Run("9.5");
        Assert.Null(Play.Find("Bone_Thrown(Clone)"));
    }

    [Fact]
    public void RobbersComeEveryTenSecondsRaidersAtThirtyAndWavesGrow()
    {
        Play.Graveyard();
        Play.Run("2.96");
        Assert.Equal(0, Play.Count("Enemy_Graverobber(Clone)"));
        Play.Run("0.06");
        Vector3 robber = Play.Position("Enemy_Graverobber(Clone)");
        // The robber appears on the line y = 2.45 - (x - 1.5) / 2. For example, x = 1.5 gives y =
        // 2.45.
        Assert.Equal(2.45 - (robber.x - 1.5) / 2, robber.y, 0.02);
        Play.Run("10");
        Assert.Equal(2, Play.Count("Enemy_Graverobber(Clone)"));
        // The robber Find returns is more than 1.9 left of where the first robber appeared,
        // whichever of the two it is.
        Assert.True(Play.Position("Enemy_Graverobber(Clone)").x < robber.x - 1.9);
        Assert.Equal(0, Play.Count("Enemy_Raider(Clone)"));
        // At 30.02 seconds a single raider is out.
        Play.Run("17");
        Assert.Equal(1, Play.Count("Enemy_Raider(Clone)"));
        string waves = Play.Run("18", "45");
        Assert.Matches(@" ---- Wave 1\s[^W]*Robbers: 3\s[\s\S]* ---- Wave 2\s[^W]*Robbers: 4\s", waves);
    }

    [Fact]
    public void TheHighlightFollowsThePlayersCellAndRTogglesIt()
    {
        Play.Graveyard();
        // The player ends at about (-1.8, -0.7), and the highlight snaps to the start of that
        // cell, (-2, -1).
        Play.Run("0.7 RightArrow", "0.3 UpArrow");
        Assert.Equal(-2.0, Play.Position("Build_Tile").x, 2);
        Assert.Equal(-1.0, Play.Position("Build_Tile").y, 2);
        Play.Run("0.02 R");
        Assert.False(Play.Find("Build_Tile").GetComponent<Renderer>().enabled);
        Play.Run("0.02 R");
        Assert.True(Play.Find("Build_Tile").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void EscapePausesTimeAndShowsTheMenuUntilPressedAgain()
    {
        Play.Graveyard();
        Play.Run("2.9");
        Assert.Contains("Paused", Play.Run("0.02 Escape"));
        Assert.NotNull(Play.Find("Pause_Menu"));
        // While paused, the arrows do not move the player, and the robber due by 3 seconds does
        // not come until play resumes.
        Play.Run("1 RightArrow");
        Assert.Equal(-2.5, Play.Position("Player").x, 2);
        Assert.Null(Play.Find("Enemy_Graverobber(Clone)"));
        Assert.Contains("Unpaused", Play.Run("0.02 Escape"));
        Assert.Null(Play.Find("Pause_Menu"));
        Play.Run("0.1");
        Assert.NotNull(Play.Find("Enemy_Graverobber(Clone)"));
    }

    [Fact]
    public void AnUnreadableLineIsReportedAndTheRunGoesOn()
    {
        Play.Graveyard();
        // Unreadable lines are reported and skipped, and the line after them still runs: 0.5
        // seconds to the right takes the player from -2.5 to -2.
        string output = Play.Run("jump", "1 Q", "click Nothing", "0.5 RightArrow");
        Assert.Contains("Cannot read: jump", output);
        Assert.Contains("Cannot read: 1 Q", output);
        Assert.Contains("No button: Nothing", output);
        Assert.Equal(-2.0, Play.Position("Player").x, 2);
    }
}
