/*
 * Plays each scenario through Game.Start and Game.Do, then checks scene names, component fields,
 * PlayerPrefs values and lines printed to the captured console. xUnit makes a new instance for
 * each test, so each test gets a new writer and a fresh Menu load. Engine.All's kept objects,
 * PlayerPrefs and Globals are static, though, and carry over between tests. That is why parallel
 * runs are disabled and why tests first set the keys they read.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as example/ does and plays it by the commands that a player types.
public class GameTests
{
    /// <summary>
    /// Each test instance has its own writer, so Count sees only the current test's output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Redirected before Start so the Menu screen printed there is captured too.
        Console.SetOut(output);
        Game.Start();
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Game.Do(command);
    }

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Counts exact whole lines. Sound and ad lines are written unindented, unlike Show's object
    /// lines, so they match as given.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l == line);

    [Fact]
    public void PlayHidesTheMenuAndLoadsLevelSelect()
    {
        var menu = Game.Find<Menu>();
        Play("play");
        Assert.False(menu.Buttons.activeSelf);
        Assert.True(menu.LoadingText.activeSelf);
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void LevelButtonsUnlockAfterThePreviousLevelShowStarsAndLoad()
    {
        // Level1 passed unlocks button 2, and Level2 not passed keeps button 3 locked. The values
        // are set explicitly because PlayerPrefs persist from earlier tests.
        PlayerPrefs.SetInt("Level1Passed", 1);
        PlayerPrefs.SetInt("Level1Stars", 2);
        PlayerPrefs.SetInt("Level2Passed", 0);
        Play("play");
        LevelButton Level(int n) => Game.Named(n.ToString()).GetComponent<LevelButton>();
        Assert.Equal("2", Level(2).LevelNUmberText.text);
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(n => Level(n).GetComponent<Button>().interactable));
        Assert.Equal(new[] { true, true, false }, new[] { Level(1).Star1, Level(1).Star2, Level(1).Star3 }.Select(s => s.interactable));
        var select = Game.Find<LevelSelect>();
        // Level 3 is locked, so the command only prints a message and the scene stays.
        Play("level 3");
        Assert.Equal("LevelSelect", Scene);
        Play("level 2");
        Assert.Equal("Level2", Scene);
        Assert.True(select.LoadingText.activeSelf);
        Assert.False(select.ScrollMenu.activeSelf || select.MenuButton.activeSelf);
    }

    [Fact]
    public void ArrowKeysFlapTheBirdWhichSinksBetweenFlaps()
    {
        Play("play", "level 1", "right");
        var flappy = Game.Find<FlappyScript>();
        var bird = flappy.myBird.transform;
        Assert.Equal("1", flappy.FlapTotal.text);
        Assert.Equal(1, Count("sound: FlappyScript"));
        Assert.True(bird.position.x > 0 && bird.position.y > 0 && bird.rotation.eulerAngles.z < 0);
        // The flap counter is expected 0.2 above the bird, to three decimal places.
        Assert.Equal(bird.position.y + 0.2f, flappy.FlappyCanvas.transform.position.y, 3);
        Play("left");
        Assert.True(flappy.myBird.velocity.x < 0);
        Assert.Equal(180, bird.rotation.eulerAngles.y);
        float tilt = bird.rotation.eulerAngles.z;
        // One second is 50 frames of 0.02 s.
        Play("wait 1");
        Assert.True(flappy.myBird.velocity.y < 0 && bird.rotation.eulerAngles.z > tilt);
        Assert.Equal("2", flappy.FlapTotal.text);
    }

    [Fact]
    public void GoalEndsTheLevelWithGoldAtFlapsForGold()
    {
        PlayerPrefs.SetInt("Level1Passed", 0);
        Play("play", "level 1");
        var ui = Game.Find<UiManager>();
        var flappy = Game.Find<FlappyScript>();
        // Level1 thresholds come from Game.Build: n + 2, n + 5 and n + 8 with n = 1.
        Assert.Equal(new[] { "3", "6", "9" }, new[] { ui.GoldFlapText, ui.SilverFlapText, ui.BronzeFlapText }.Select(t => t.text));
        // Three flaps equal FlapsForGold.
        Play("right", "right", "right", "goal");
        Assert.Null(Game.Named("Player"));
        Assert.True(flappy.Stars.activeSelf);
        Assert.False(flappy.FlappyCanvas.activeSelf || flappy.LeftButtonObj.activeSelf || flappy.RightButtonObj.activeSelf || ui.WinPanel.activeSelf);
        // 1.5 s is 75 frames; the win panel is expected only after this delay, not at the goal
        // itself.
        Play("wait 1.5");
        Assert.True(ui.WinPanel.activeSelf);
        Assert.Equal("3", ui.WinPanel.GetComponent<Text>().text);
        Assert.Equal("GoldMedal", ui.Medal.sprite.name);
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1Passed"));
    }

    [Fact]
    public void SilverAtFlapsForSilverBronzeAboveItAndStarsNeverLowered()
    {
        PlayerPrefs.SetInt("Level1Stars", 0);
        Play("play");
        // Six flaps equal FlapsForSilver, and seven lie between it and bronze's nine. The stars
        // are expected to stay at 2 after the bronze run.
        foreach (var (flaps, medal) in new[] { (6, "SilverMedal"), (7, "BronzeMedal") })
        {
            Play("level 1");
            for (int i = 0; i < flaps; i++) Play("right");
            Play("goal", "wait 2");
            Assert.Equal(medal, Game.Find<UiManager>().Medal.sprite.name);
            Assert.Equal(2, PlayerPrefs.GetInt("Level1Stars"));
            // Goes back to LevelSelect so the next level 1 command can find its button.
            Play("select");
        }
    }

    [Fact]
    public void LeavingTheBoundsFailsTheLevel()
    {
        Play("play", "level 1", "out");
        var death = Game.Find<DeathChecker>();
        var ui = Game.Find<UiManager>();
        Assert.Equal(1, Count("sound: Player"));
        Assert.True(death.OutOfBoundsText.activeSelf && death.Flash.activeSelf && !ui.LosePanel.activeSelf);
        // The death is expected to move the camera off the origin.
        Assert.NotEqual(default, Camera.main.transform.position);
        float alpha = death.Flash.GetComponent<Image>().color.a;
        Play("wait 2");
        Assert.True(ui.LosePanel.activeSelf);
        Assert.True(death.Flash.GetComponent<Image>().color.a > alpha);
    }

    [Fact]
    public void HittingASpikeThenLeavingTheBoundsDiesOnce()
    {
        Play("play", "level 1", "spike", "out", "wait 2");
        Assert.Equal(1, Count("sound: Player"));
        Assert.False(Game.Find<DeathChecker>().OutOfBoundsText.activeSelf);
        Assert.True(Game.Find<UiManager>().LosePanel.activeSelf);
    }

    [Fact]
    public void EndPanelsRestartGoNextAndBackToLevelSelect()
    {
        // Marks level 9 passed so the level 10 button is open later in this test.
        PlayerPrefs.SetInt("Level9Passed", 1);
        Play("play", "level 1", "spike", "wait 2");
        var ui = Game.Find<UiManager>();
        Play("restart");
        Assert.Equal("Level1", Scene);
        Assert.NotSame(ui, Game.Find<UiManager>());
        Play("goal", "wait 2", "next");
        Assert.Equal("Level2", Scene);
        Play("spike", "wait 2", "select");
        Assert.Equal("LevelSelect", Scene);
        Play("level 10", "goal", "wait 2", "next");
        // Level10 has no next level in the build order, and next is expected to lead back to
        // LevelSelect.
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void InterstitialLoadsEachLevelAndShowsAtEverySecondEnd()
    {
        // Reset because Globals is static and earlier tests change it.
        Globals.AdCounter = 0;
        Play("play", "level 1", "goal", "wait 2");
        Assert.Equal(0, Count("ad: interstitial shown"));
        Play("restart", "spike", "wait 2");
        Assert.Equal(1, Count("ad: interstitial shown"));
        Play("restart", "goal", "wait 2");
        Assert.Equal(1, Count("ad: interstitial shown"));
        // Three level loads give three interstitial loads; of the three level ends, only the
        // second shows one.
        Assert.Equal(3, Count("ad: interstitial loaded"));
    }

    [Fact]
    public void CameraZoomsWithTheBirdsHeightUntilTheLevelEnds()
    {
        Play("play", "level 1", "right", "right", "right", "right", "wait 1");
        var camera = Camera.main;
        var zoom = camera.GetComponent<CameraZoom>();
        Assert.True(camera.orthographic);
        Assert.Equal(zoom.Zoom2, camera.orthographicSize, 2);
        Play("wait 3");
        Assert.Equal(zoom.Zoom1, camera.orthographicSize, 2);
        Play("right", "right", "right", "right", "goal");
        float size = camera.orthographicSize;
        Play("wait 1");
        Assert.Equal(size, camera.orthographicSize);
    }

    [Fact]
    public void BackgroundFillsTheViewAndSpinnersTurn()
    {
        Play("play", "level 1");
        var spinner = Game.Find<Spin>();
        float turned = spinner.transform.rotation.eulerAngles.z;
        Play("wait 1");
        Assert.Equal(turned + spinner.speed, spinner.transform.rotation.eulerAngles.z, 1);
        var scale = Game.Find<ReSizeMe>().transform.localScale;
        // Expected height is 2.2 times the orthographic size, and width is the height times
        // 1920/1080: a size of 5 would give 11 by about 19.56.
        float height = Camera.main.orthographicSize * 2.2f;
        Assert.Equal(height, scale.y, 3);
        Assert.Equal(height / Screen.height * Screen.width, scale.x, 3);
    }

    [Fact]
    public void MusicLivesOnAndStaysSingleBackAtTheMenu()
    {
        // Single throws unless exactly one active object is tagged Music.
        var music = GameObject.FindGameObjectsWithTag("Music").Single();
        Play("play");
        Assert.Same(music, GameObject.FindGameObjectsWithTag("Music").Single());
        Play("menu");
        Assert.Equal("Menu", Scene);
        Assert.Same(music, GameObject.FindGameObjectsWithTag("Music").Single());
    }
}
