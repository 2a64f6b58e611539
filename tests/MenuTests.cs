/*
 * Drives Menu through Player's text commands and checks the score, high score, GUI output, player
 * bounds, ads and background colour. The engine's statics outlive each Player, so the constructor
 * resets the saved prefs, the clock and the death count before every test. Die and Again chain
 * commands into one round and into a restart. The waits rely on Player's 0.02 s step, so each wait
 * maps to a fixed number of frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so the tests run one at a time.
public class MenuTests {

    public MenuTests() {
        // The temp file keeps tests from reading or overwriting a PlayerPrefs.txt in the working
        // folder.
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "MenuTests-PlayerPrefs.txt");
        File.Delete(PlayerPrefs.file);
        Time.time = 0;
        // A leftover count from an earlier test would change which death shows an ad.
        Menu.timesDied = 0;
    }

    /// <summary>
    /// A tap starts the round, the wait sets the score, and the fall ends it. The tests expect 2.5
    /// s to give a score of 2.
    /// </summary>
    static void Die(Player player, float seconds) {
        player.Run("tap");
        player.Run("wait " + seconds);
        player.Run("fall");
    }

    /// <summary>
    /// Five seconds is long enough for the Again button to show, as the test at 367 expects, so the
    /// tap restarts the round.
    /// </summary>
    static void Again(Player player) {
        player.Run("wait 5");
        player.Run("tap");
    }

    [Fact]
    public void StartReadsTheSavedHighScoreAndShowsTheMenu() {
        PlayerPrefs.SetInt("hackathonhighscore", 7);
        Player player = new Player();
        // "wait 0.1" is 5 frames, and the report ends with the last frame's GUI output.
        Assert.EndsWith("\n[Score: 0] <Play>", player.Run("wait 0.1"));
        Assert.Equal(7, player.menu.highscore);
    }

    [Fact]
    public void TapOnPlayStartsTheRoundAndThePiecesComeBackAtTheTop() {
        Player player = new Player();
        player.Run("tap");
        player.Run("wait 1.5");
        Assert.Equal(1, player.menu.score);
        player.Run("wait 1");
        Assert.Equal(2, player.menu.score);
        Assert.Matches(@"^sprite[1-6]\(Clone\)$", player.menu.piece1.name);
        // The first piece must come back as a clone of one of the six sprites, placed higher up.
        Assert.InRange(player.menu.piece1.transform.position.y, 10, 16);
        Assert.True(player.menu.piece2.transform.position.y < 6);
    }

    [Fact]
    public void TiltMovesThePlayerNoFurtherThanTheEdge() {
        Player player = new Player();
        player.Run("tap");
        player.Run("tilt 0.5");
        Assert.True(player.menu.AsianNick.transform.position.x > 0);
        player.Run("wait 2");
        // The positions are compared exactly, so the player must stop at 2.3 and not merely near
        // it.
        Assert.Equal(2.3f, player.menu.AsianNick.transform.position.x);
        player.Run("tilt -1");
        player.Run("wait 2");
        Assert.Equal(-2.3f, player.menu.AsianNick.transform.position.x);
    }

    [Fact]
    public void FallEndsTheRoundSavesABeatenHighScoreAndEveryThirdDeathShowsAnAd() {
        StringWriter output = new StringWriter();
        // This redirect is global and is not undone, so everything the ad stub prints lands in
        // output.
        Console.SetOut(output);
        Player player = new Player();
        Die(player, 2.5f);
        Assert.Equal(2, player.menu.inGame);
        Assert.Equal(45, player.menu.AsianNick.transform.position.y);
        Assert.Equal(2, player.menu.highscore);
        Again(player);
        Die(player, 0.5f);
        Assert.Equal(2, player.menu.highscore);
        // The 0.5 s round scores lower, so the saved value stays 2.
        Assert.Equal(2, PlayerPrefs.GetInt("hackathonhighscore"));
        // Two deaths show no ad; the third prints the stub's line once.
        Assert.Equal("", output.ToString());
        Again(player);
        Die(player, 0.5f);
        Assert.Equal("An ad is shown.", output.ToString().Trim());
    }

    [Fact]
    public void AgainShowsOnceTheCameraIsUpAndStartsAFreshRound() {
        Player player = new Player();
        Die(player, 2.5f);
        // Right after the fall, the tap shows only the score, because the Again button has not
        // appeared yet.
        Assert.EndsWith("\n[Score: 2]", player.Run("tap"));
        Assert.EndsWith("\n[Score: 2] <Again> [High Score: 2]", player.Run("wait 5"));
        Assert.Equal(2, player.menu.inGame);
        player.Run("tap");
        Assert.Equal(0, player.menu.inGame);
        Assert.Equal(0, player.menu.score);
        Assert.EndsWith("\n[Score: 0] <Play>", player.Run("wait 0.1"));
        Assert.Equal(2, player.menu.highscore);
    }

    [Fact]
    public void BackgroundColourChangesOverTime() {
        Player player = new Player();
        HashSet<Color> colours = new HashSet<Color>();
        // Twenty half-second waits span 10 s, and at least two distinct colours must show up.
        for (int i = 0; i < 20; i++)
        {
            player.Run("wait 0.5");
            colours.Add(Camera.main.backgroundColor);
        }
        Assert.True(colours.Count > 1);
    }

    [Fact]
    public void AnUnknownCommandPrintsTheCommands() {
        Assert.Equal(Player.Commands, new Player().Run("jump"));
    }
}
