/*
 * Each test starts from an empty save, builds a fresh scene with Host.LoadScene, presses buttons
 * by calling the script's public methods directly, advances time with Host.Step, and then checks
 * the fields of the scene's objects. Tests share two pieces of static state: the saved-numbers
 * file in the working directory and the screen size. The constructor clears the file before every
 * test, and the one test that changes the screen size puts it back. Styles, Heading and
 * PlayToTheEnd read back the label styles, the arrow's heading and the length of a run.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, each loading the scene through the example's host and driving it the same way.
/// PlayerPrefs and Screen are static, so all the tests stay in this one class, which xunit runs one at a time.
/// </summary>
public class GameTests {
    public GameTests() {
        // xunit builds a new instance for each test, so this deletion runs before every test, and
        // a saved difficulty or record from an earlier test or launch cannot leak in.
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void LaunchRestoresDifficultyAndHighscoresAndFitsTheScreen() {
        // A saved difficulty of 1 bolds the third label, Hard, as the assertion below checks.
        PlayerPrefs.SetInt("ftsob-difficulty", 1);
        PlayerPrefs.SetInt("ftsob-hard-hs", 42);
        script game = Host.LoadScene();
        Assert.Equal(new[] { FontStyle.Normal, FontStyle.Normal, FontStyle.Bold, FontStyle.Normal }, Styles(game));
        Assert.Equal("Highscore: 42", game.hardhs.text);
        // A difficulty with no saved record shows an empty label rather than a zero.
        Assert.Equal("", game.easyhs.text);
        Assert.False(game.youlosepanel.activeSelf || game.mobilepanel.activeSelf || game.magi.activeSelf);
        Assert.True(game.menu.activeSelf);
        // While no run is going, the star waits at x 10000.
        Assert.Equal(10000f, game.star.transform.position.x);
        Assert.Equal("", game.scoretext.text);

        // Worked numbers: 1920 by 1080 gives min(1920, 1836) times 0.00085, about 1.561, with
        // camera size 5; 1000 by 680 gives min(1000, 1156), so 0.85, with size 6; 1080 by 1920
        // gives 0.918, with size 7.
        foreach ((int width, int height, float size) in new[] { (1920, 1080, 5f), (1000, 680, 6f), (1080, 1920, 7f) }) {
            Screen.width = width;
            Screen.height = height;
            script sized = Host.LoadScene();
            Assert.Equal(size, sized.maincamera.orthographicSize);
            // The menu and the lose panel scale with the width, but no more than 1.7 times the height allows.
            Assert.Equal(Math.Min(width, height * 1.7f) * 0.00085f, sized.menu.transform.localScale.y, 4);
            Assert.Equal(Math.Min(width, height * 1.7f) * 0.00085f * 0.9f, sized.youlosepanel.transform.localScale.y, 4);
        }
        // Screen is static, so the default size is put back for the tests that follow.
        Screen.width = 1920;
        Screen.height = 1080;

        // A saved difficulty outside the four choices leaves no label bold.
        PlayerPrefs.SetInt("ftsob-difficulty", 7);
        Assert.DoesNotContain(FontStyle.Bold, Styles(Host.LoadScene()));
    }

    [Fact]
    public void ChoosingADifficultyBoldsItAndLastsToTheNextLaunch() {
        script game = Host.LoadScene();
        // With nothing saved, Easy is the difficulty shown in bold.
        Assert.Equal(FontStyle.Bold, game.easytext.fontStyle);
        game.mediumselected();
        Assert.Equal(new[] { FontStyle.Normal, FontStyle.Bold, FontStyle.Normal, FontStyle.Normal }, Styles(game));
        // The reload proves that mediumselected saved the choice, because the new scene reads it
        // back in Start.
        Assert.Equal(new[] { FontStyle.Normal, FontStyle.Bold, FontStyle.Normal, FontStyle.Normal }, Styles(Host.LoadScene()));
    }

    [Fact]
    public void PlayingARunCountsStepsMovesTheStarAlongItsTrackAndScrollsTheGrid() {
        script game = Host.LoadScene();
        game.veryhardselected();
        game.playclicked();
        Assert.False(game.menu.activeSelf);
        Assert.True(game.mobilepanel.activeSelf && game.magi.activeSelf);
        Host.Step(game);
        // Steps 2 to 10 must keep the star on its track; the position after the first step is not
        // checked.
        for (int i = 2; i <= 10; i++) {
            Host.Step(game);
            Vector3 star = game.star.transform.position;
            // The track is two horizontal edges at y plus or minus 4.3, from x 0 to 8.1, and an
            // upright edge at x 8.1, each allowed 0.11 of slack; for example, (8.1, 0) passes by
            // the second clause.
            bool onTrack = Math.Abs(Math.Abs(star.y) - 4.3f) < 0.11f && star.x > -0.11f && star.x < 8.21f
                || Math.Abs(star.x - 8.1f) < 0.11f && Math.Abs(star.y) < 4.41f;
            Assert.True(onTrack, "star off its track at " + star.x + "," + star.y);
        }
        // The score grows by one each step, so ten steps read "Score: 10".
        Assert.Equal("Score: 10", game.scoretext.text);
        // On very hard the grid moved 0.05 left per step: ten steps give -0.5.
        Assert.Equal(-0.5f, game.grid.transform.position.x, 3);
        Assert.NotEqual(0f, game.starlight.GetComponent<Renderer>().material.color.a);
    }

    [Fact]
    public void SteeringTurnsTheArrowWhileAButtonIsHeld() {
        script game = Host.LoadScene();
        game.playclicked();
        game.leftpressed();
        Host.Step(game);
        // One step with left held turns the arrow 4 degrees, from 270 to 274, and moves the grid
        // below 0.
        Assert.Equal(274f, Heading(game));
        Assert.True(game.grid.transform.position.y < 0);
        game.rightpressed();
        Host.Step(game);
        // With both buttons held, the two turns cancel and the heading stays at 274.
        Assert.Equal(274f, Heading(game));
        game.rightreleased();
        for (int i = 0; i < 22; i++) {
            Host.Step(game);
        }
        // Left alone for 22 steps turns the arrow 88 degrees: 274 plus 88 is 362, which wraps to
        // 2.
        Assert.Equal(2f, Heading(game));
        game.leftreleased();
        Host.Step(game);
        Assert.Equal(2f, Heading(game));
        game.rightpressed();
        Host.Step(game);
        // Right alone turns the arrow the other way: 2 minus 4 is -2, which wraps to 358.
        Assert.Equal(358f, Heading(game));
        Assert.False(game.youlosepanel.activeSelf);
        // The run lasted 1 + 1 + 22 + 1 + 1 = 26 steps without being lost.
        Assert.Equal("Score: 26", game.scoretext.text);
    }

    [Fact]
    public void LosingShowsTheScoreAndKeepsEachDifficultysRecord() {
        script game = Host.LoadScene();
        game.playclicked();
        // The number of steps returned equals the score, since the score counts one per step.
        int score = PlayToTheEnd(game);
        Assert.Equal("Score: " + score, game.youlosescore.text);
        Assert.Equal("New Highscore!!", game.highscore.text);
        Assert.Equal("Highscore: " + score, game.easyhs.text);
        Assert.Equal(score, PlayerPrefs.GetInt("ftsob-easy-hs"));
        Assert.False(game.magi.activeSelf || game.mobilepanel.activeSelf);
        Assert.Equal(10000f, game.star.transform.position.x);
        Assert.Equal("", game.scoretext.text);

        // Against a higher saved record, a loss leaves the highscore line empty and keeps the
        // record as it was.
        PlayerPrefs.SetInt("ftsob-easy-hs", 1000000);
        game.playclicked();
        PlayToTheEnd(game);
        Assert.Equal("", game.highscore.text);
        Assert.Equal(1000000, PlayerPrefs.GetInt("ftsob-easy-hs"));

        // Hard keeps its record under its own key; the keys for Easy, Medium and Very hard are
        // untouched or never written.
        game.hardselected();
        game.playclicked();
        score = PlayToTheEnd(game);
        Assert.Equal(score, PlayerPrefs.GetInt("ftsob-hard-hs"));
        Assert.Equal("Highscore: " + score, game.hardhs.text);
        Assert.Equal(1000000, PlayerPrefs.GetInt("ftsob-easy-hs"));
        Assert.False(PlayerPrefs.HasKey("ftsob-medium-hs") || PlayerPrefs.HasKey("ftsob-veryhard-hs"));
    }

    [Fact]
    public void MainMenuAfterALossAndTheNextRunStartsAfresh() {
        script game = Host.LoadScene();
        game.playclicked();
        // Left is still held when the run is lost, and the new run below must not keep turning.
        game.leftpressed();
        PlayToTheEnd(game);
        game.mainmenuclicked();
        Assert.False(game.youlosepanel.activeSelf);
        Assert.True(game.menu.activeSelf);
        game.playclicked();
        Assert.Equal(270f, Heading(game));
        Host.Step(game);
        // The score starts again from the first step of the new run.
        Assert.Equal("Score: 1", game.scoretext.text);
        Assert.Equal(270f, Heading(game));

        game.leftpressed();
        Host.Step(game);
        game.leftreleased();
        PlayToTheEnd(game);
        // A loss leaves the heading where the run ended, at 274, until play resets it to 270.
        Assert.Equal(274f, Heading(game));
        game.playclicked();
        Assert.Equal(270f, Heading(game));
    }

    [Fact]
    public void TheIdleMenuScrollsTheGridAndShakesTheHighscoreLabel() {
        script game = Host.LoadScene();
        Host.Step(game);
        // On the idle menu the grid also scrolls 0.05 per step.
        Assert.Equal(-0.05f, game.grid.transform.position.x, 4);
        bool moved = false;
        // Over 401 steps at 0.05 the grid would reach -20.05, so keeping x within -16 to 0 means
        // the scroll must come back toward 0 along the way.
        for (int i = 0; i < 400; i++) {
            Host.Step(game);
            Vector3 label = game.highscore.transform.position;
            Assert.InRange(label.x, -5f, 5f);
            Assert.InRange(label.y, -5f, 5f);
            Assert.InRange(game.grid.transform.position.x, -16f, 0f);
            moved = moved || label.x != 0 || label.y != 0;
        }
        // The label must leave the origin at least once during the 400 steps.
        Assert.True(moved);
    }

    private static FontStyle[] Styles(script game) {
        // The order is easy, medium, hard, very hard, matching the arrays the tests compare
        // against.
        return new[] { game.easytext.fontStyle, game.mediumtext.fontStyle, game.hardtext.fontStyle, game.veryhardtext.fontStyle };
    }

    private static float Heading(script game) {
        return game.arrow.transform.eulerAngles.z;
    }

    /// <summary>Steps until the run is lost, which an unsteered run is within a few hundred steps.</summary>
    private static int PlayToTheEnd(script game) {
        // The cap of 5000 steps makes a run that never ends fail instead of hanging; otherwise the
        // step on which the lose panel first appears is returned.
        for (int step = 1; step <= 5000; step++) {
            Host.Step(game);
            if (game.youlosepanel.activeSelf) {
                return step;
            }
        }
        throw new Exception("the run did not end");
    }
}
