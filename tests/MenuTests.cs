/*
 * Drives the menu scenes through the test host's scripted commands (load, click, key, wait,
 * frames, axis). It checks the results through the Java calls the host records, visible objects,
 * audio volume, time scale and the active scene. Each test begins with Start() or its own scene
 * load. Later steps depend on state left by earlier steps in the same test, such as a saved
 * setting surviving Host.Reset or the static LoadingCN.SceneName.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuWakesAnalyticsAndTheAdBridgeOnce()
    {
        // Start() brings up the main menu, which should initialise analytics, log in with this
        // device's unique identifier and ask for the splash ad exactly once.
        Start();
        Assert.Contains("com.reyun.sdk.ReYunGame.initWithKeyAndChannelId(com.unity3d.player.UnityPlayer.currentActivity.getApplicationContext, \"YOUR_REYUN_APP_KEY\", \"meizu\")", Host.JavaCalls);
        Assert.Contains(Host.JavaCalls, c => c.StartsWith("com.reyun.sdk.ReYunGame.setNLoginWithAccountID(\"" + SystemInfo.deviceUniqueIdentifier + "\", 1, \"1\", \"1\", \"reyun_m\""));
        Assert.Single(Host.JavaCalls, "com.normevel.util.MainActivity.CallSplashAd(com.unity3d.player.UnityPlayer.currentActivity)");

        // Going to the selection menu and back must not create a second MobileController object or
        // ask for a second splash ad.
        Run("load _SelectionMenu", "load _MainMenu", "frames 1");
        Assert.Single(Host.Dump().Split('\n'), line => line == "MobileController");
        Assert.Single(Host.JavaCalls, c => c.Contains("CallSplashAd"));

        // Banner requests are timed: none by 29 seconds, and exactly two after 31.5 more seconds
        // (60.5 in all).
        Run("wait 29");
        Assert.DoesNotContain(Host.JavaCalls, c => c.Contains("CallBannerAd"));
        Run("wait 31.5");
        Assert.Equal(2, Host.JavaCalls.Count(c => c.Contains("CallBannerAd")));
    }

    [Fact]
    public void OfflineThereIsNoSplashAd()
    {
        // With no network the splash ad is skipped, while analytics initialisation still runs when
        // the main menu is loaded directly and given two frames.
        Host.SetReachability(NetworkReachability.NotReachable);
        Scenes.Register();
        SceneManager.LoadScene(GameData.MainMenuSceneName);
        Host.Frames(2);
        Assert.Contains(Host.JavaCalls, c => c.Contains("initWithKeyAndChannelId"));
        Assert.DoesNotContain(Host.JavaCalls, c => c.Contains("CallSplashAd"));
    }

    [Fact]
    public void SoundSettingIsKeptAcrossARestart()
    {
        Start();
        Assert.True(Shown("SoundController/isON"));
        Run("click SoundController");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("SoundController/isOFF"));
        Assert.False(Shown("SoundController/isON"));

        // Host.Reset stands for a restart, so the muted state must come back from saved data as
        // volume 0 and as MenuManager's isSound flag; a second click then turns sound back on.
        Host.Reset();
        Start();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(MenuManager.False, MenuManager._instance.isSound);
        Assert.True(Shown("SoundController/isOFF"));
        Run("click SoundController");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("SoundController/isON"));
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Start();
        // Escape opens the confirm panel and sets time scale to 0; declining restores 1 without
        // quitting, and the panel's Quit button then requests a quit.
        Run("key Escape");
        Assert.True(Shown("QuitUIObject"));
        Assert.Equal(0, Time.timeScale);
        Run("click NoQuitGame");
        Assert.False(Shown("QuitUIObject"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Host.QuitRequested);
        Run("key Escape", "click QuitUIObject/Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void QuitButtonQuits()
    {
        Start();
        Run("click QuitGame");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void MusicPlaysOnlyInTheMenus()
    {
        Start();
        AudioSource music = GameData._instance.GetComponent<BackSound>().sound;
        // The selection scene is active after one frame; each music check waits 1.1 seconds and
        // expects the music on in the selection menu, off once a level is opened, and on again at
        // the main menu.
        Run("click ToSelectMenu", "frames 1");
        Assert.Equal(GameData.SelectionMenuSceneName, SceneManager.GetActiveScene().name);
        Assert.True(Shown("StageSelection/SliderController/m_ScrollRect/content/Stage1"));
        Run("wait 1.1");
        Assert.True(music.enabled);
        Run("click Stage1", "click Level1/Open", "wait 1.1");
        Assert.False(music.enabled);
        Run("load _MainMenu", "wait 1.1");
        Assert.True(music.enabled);
    }

    [Fact]
    public void LoadingScreenLoadsItsSceneOrTheOneAskedFor()
    {
        Start();
        // With no scene asked for, the loading screen shows its image and moves on to _MainMenu
        // after one frame.
        Run("load Loading");
        Assert.True(Shown("LoadingCNImage"));
        Run("frames 1");
        Assert.Equal("_MainMenu", SceneManager.GetActiveScene().name);

        // Setting the static LoadingCN.SceneName beforehand sends the next loading screen to that
        // scene instead.
        LoadingCN.SceneName = "KeyTest";
        Run("load Loading", "frames 1");
        Assert.Equal("KeyTest", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void KeyTestShowsTheLastFourKeysAndTheAxes()
    {
        Start();
        // After the three key presses the first label holds four newline-separated entries; the
        // second label joins the Android axes as "X : ...Y : ..." with no separator and goes blank
        // when both are zero.
        Run("load KeyTest", "key A", "key Escape", "key S");
        Assert.Equal("Horizontal\nEscape\nS\nVertical", TextOf("KeyTest/m_label"));
        Run("axis Horizontal_Android 0.5", "axis Vertical_Android -1", "frames 1");
        Assert.Equal("X : 0.5Y : -1", TextOf("KeyTest/m_label2"));
        Run("axis Horizontal_Android 0", "axis Vertical_Android 0", "frames 1");
        Assert.Equal("", TextOf("KeyTest/m_label2"));
    }
}
