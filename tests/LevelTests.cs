/*
 * End-to-end tests that drive the program through the text commands Run accepts. They cover stage
 * and level paging, level states and best times read from saved prefs, entering and leaving a
 * level, the buff offer, pause, fail and revive, success and unlocks, levels split into parts, the
 * Next button and the on-screen joystick. Video rewards are checked through the Java calls the
 * host records, answered by a callback message sent to MobileController. Saved writes prefs before
 * Start, and the asserts read PlayerPrefs, the active scene and shown objects afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Reads a page scrollbar's value, which the stub keeps between 0 and 1.
    /// </summary>
    static float Scroll(string path) { return Get<Scrollbar>(path).value; }

    [Fact]
    public void StagePagesOpenOnTheSavedStageMoveByButtonsAndSnapAfterADrag()
    {
        // The saved stage index is 0-based. Index 2 opens the four-page view at 2/3, since pages
        // sit at 0, 1/3, 2/3 and 1, and the third page dot is shown.
        Saved("FirstPlayGame=0", "MyNewStage=2");
        Start();
        Run("click ToSelectMenu", "frames 1");
        const string bar = "StageSelection/SliderController/m_Scrollbar";
        Assert.Equal(2f / 3, Scroll(bar), 3);
        Assert.True(Shown("StageSelection/SliderController/spot3"));
        // Right moves to the last page at 1, and the right button hides there. Three lefts reach
        // 0, where the third is one more than needed, and the left button hides.
        Run("click rightButton", "wait 2");
        Assert.Equal(1f, Scroll(bar));
        Assert.False(Shown("StageSelection/SliderController/rightButton"));
        Run("click leftButton", "click leftButton", "click leftButton", "wait 2");
        Assert.Equal(0f, Scroll(bar));
        Assert.False(Shown("StageSelection/SliderController/leftButton"));

        // Worked drag against the content width of 3840 that the expected values imply. Moving 900
        // to 300 is dx -600, giving 600/3840, about 0.156, which snaps back to page 0. Moving 900
        // to 100 gives 800/3840, about 0.208, which is nearer 1/3 and lands there only once the
        // velocity is zero. While the view still moves at 400, a second passes with no snap.
        Run("press 900 300", "drag 300 300", "lift", "wait 2");
        Assert.Equal(0f, Scroll(bar));
        Run("press 900 300", "drag 200 300", "drag 100 300");
        Assert.Equal(800f / 3840, Scroll(bar), 3);
        ScrollRect view = Get<ScrollRect>("StageSelection/SliderController/m_ScrollRect");
        view.velocity = new Vector2(400, 0);
        Run("lift", "wait 1");
        Assert.Equal(800f / 3840, Scroll(bar), 3);
        view.velocity = Vector2.zero;
        Run("wait 2");
        Assert.Equal(1f / 3, Scroll(bar), 3);
        Assert.True(Shown("StageSelection/SliderController/spot2"));
    }

    [Fact]
    public void LevelListShowsDoneOpenAndLockedLevelsWithBestTimes()
    {
        // Stage 1 has two levels done, with best times of 65 s and 9 s shown as mm:ss. Level 3 is
        // expected locked rather than open, and level 7 shows no video button. Only the chosen
        // stage's level list is shown. Stage 2, with no progress, has level 1 open and not done
        // and level 2 locked.
        Saved("StageUnLockNum1=2", "S1-1OptimumTime=65", "S1-2OptimumTime=9");
        Start();
        Run("click ToSelectMenu", "frames 1", "click Stage1");
        Assert.True(Shown("CheckpointSliderController1"));
        Assert.False(Shown("CheckpointSliderController2"));
        Assert.Equal("01:05", TextOf("Level1/Time"));
        Assert.Equal("00:09", TextOf("Level2/Time"));
        Assert.False(Shown("Level2/Open"));
        Assert.True(Shown("Level3/Locked"));
        Assert.False(Shown("Level3/Open"));
        Assert.True(Shown("Level4/Locked"));
        Assert.False(Shown("Level7/btnVedioRewardX1"));
        Run("key Escape", "click Stage2");
        Assert.True(Shown("Level1/Open"));
        Assert.False(Shown("Level1/Done"));
        Assert.True(Shown("Level2/Locked"));
    }

    [Fact]
    public void LevelListOpensOnThePageOfTheLastLevelPlayed()
    {
        // The last played level index 13 of stage index 0 opens stage 1's list on its third page,
        // at 2/3. A 700-px drag to the right from the last page snaps back to 2/3. Stages 3 and 4
        // have no saved checkpoint, so they open on the first page, and a right drag there stays
        // at 0 because the bar cannot go below 0.
        Saved("MyNewStage=0", "MyNewCheckpoint=13");
        Start();
        Run("click ToSelectMenu", "frames 1", "click Stage1");
        Assert.Equal(2f / 3, Scroll("CheckpointSliderController1/m_Scrollbar"), 3);
        Assert.True(Shown("CheckpointSliderController1/spot3"));
        Run("click CheckpointSliderController1/rightButton", "wait 2");
        Assert.Equal(1f, Scroll("CheckpointSliderController1/m_Scrollbar"), 3);
        Assert.False(Shown("CheckpointSliderController1/rightButton"));
        Run("press 300 300", "drag 1000 300", "lift", "wait 2");
        Assert.Equal(2f / 3, Scroll("CheckpointSliderController1/m_Scrollbar"), 3);
        Assert.True(Shown("CheckpointSliderController1/rightButton"));
        Run("key Escape", "click Stage3");
        Assert.True(Shown("CheckpointSliderController3/spot1"));
        Assert.False(Shown("CheckpointSliderController3/leftButton"));
        Run("key Escape", "click Stage4");
        Assert.Equal(0f, Scroll("CheckpointSliderController4/m_Scrollbar"));
        Run("press 300 300", "drag 500 300", "lift", "wait 2");
        Assert.Equal(0f, Scroll("CheckpointSliderController4/m_Scrollbar"));
    }

    [Fact]
    public void PlayingALevelAndEscapeBackThroughTheMenus()
    {
        // Opening level 1 of stage 1 records its 0-based index 0 as the last checkpoint. Pausing
        // with Escape and choosing ToSelectMenu returns to stage 1's list. Escape then closes the
        // list, and Escape again loads the main menu after a frame.
        Start();
        PlayLevel(1, 1);
        Assert.Equal(GameData.GameMenuSceneName, SceneManager.GetActiveScene().name);
        Assert.True(Shown("S1-1"));
        Assert.Equal(0, PlayerPrefs.GetInt("MyNewCheckpoint", -1));
        Run("click ContinueButton", "key Escape", "click ToSelectMenu", "frames 1");
        Assert.True(Shown("CheckpointSliderController1"));
        Run("key Escape");
        Assert.True(Shown("StageSelection"));
        Run("key Escape", "frames 1");
        Assert.Equal(GameData.MainMenuSceneName, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelStartsWithTheBuffOfferThenTheTimerRuns()
    {
        // The game scene picks its level from the saved 0-based stage and checkpoint, so index 2
        // and index 4 give S3-5. The timer stays at 00:00 while the buff offer is open. After
        // Continue, 2.1 s shows as 00:02 because seconds are cut, not rounded, and the joystick
        // and pause button appear.
        Saved("MyNewStage=2", "MyNewCheckpoint=4");
        Start();
        Run("load _GameMenu", "frames 1");
        Assert.True(Shown("S3-5"));
        Assert.True(Shown("buffPanel"));
        Assert.False(Shown("myJoyStickController"));
        Run("wait 2");
        Assert.Equal("00:00", TextOf("UITime"));
        Run("click ContinueButton", "wait 2.1");
        Assert.Equal("00:02", TextOf("UITime"));
        Assert.True(Shown("myJoyStickController"));
        Assert.True(Shown("pauseButton"));
    }

    [Fact]
    public void PauseStopsTheTimerUntilContinueAndAgainRestarts()
    {
        Start();
        PlayLevel(1, 1);
        // Pausing after 1.1 s sets the time scale to 0, and 3 s of waiting add nothing, so the
        // timer shows 00:01. Continue restores the time scale, and 1 s more makes 2.1 s, shown as
        // 00:02. Again restarts at 00:00 with the buff offer and the time scale back at 1.
        Run("click ContinueButton", "wait 1.1", "key Escape");
        Assert.True(Shown("pausePanel"));
        Assert.Equal(0, Time.timeScale);
        Run("wait 3");
        Assert.Equal("00:01", TextOf("UITime"));
        Run("click ContinueButton", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("00:02", TextOf("UITime"));
        Run("click pauseButton", "click AgainButton", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("00:00", TextOf("UITime"));
        Assert.True(Shown("buffPanel"));
    }

    [Fact]
    public void BuffByVideoBuffsThePlayer()
    {
        Start();
        PlayLevel(1, 1);
        // The video button records two Java calls, one to the activity's reward-ad method and one
        // putting the buff parameter into a HashMap, and it hides the offer. The buffs appear only
        // after the ok callback, which shows both buff icons and doubles the player's speed.
        Run("click VedioRewardBuffButton");
        Assert.Contains("com.normevel.util.MainActivity.CallVedioRewardAd(com.unity3d.player.UnityPlayer.currentActivity)", Host.JavaCalls);
        Assert.Contains("java.util.HashMap.put(\"CallBackVedioAD\", \"VedioAD_Parameter_Buff\")", Host.JavaCalls);
        Assert.False(Shown("buffPanel"));
        Assert.False(Shown("buffSpeed"));
        float speed = Get<PlayerManager>("Player").speed;
        Run("send MobileController CallBackVedioRewardAd ok");
        Assert.True(Shown("GameMenuManager/buffSpeed"));
        Assert.True(Shown("GameMenuManager/buffInvincible"));
        Assert.Equal(speed * 2, Get<PlayerManager>("Player").speed);
    }

    [Fact]
    public void FailOffersReviveOnceThenTheFailPanel()
    {
        Start();
        PlayLevel(1, 1);
        // The first fail shows the revive offer and hides the joystick. Declining with IsFail
        // shows the fail panel at time scale 0. Again sets the time scale back to 1, and the
        // revive offer returns for the new attempt.
        Run("click ContinueButton", "send GameMenuManager IsFail");
        Assert.True(Shown("resurgencePanel"));
        Assert.False(Shown("myJoyStickController"));
        Run("click IsFail");
        Assert.False(Shown("resurgencePanel"));
        Assert.True(Shown("failPanel"));
        Assert.Equal(0, Time.timeScale);
        Run("click AgainButton", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Run("click ContinueButton", "send GameMenuManager IsFail");
        Assert.True(Shown("resurgencePanel"));
    }

    [Fact]
    public void ReviveByVideoFlickersTheHaloAndRevivesThePlayer()
    {
        Start();
        PlayLevel(1, 1);
        Run("click ContinueButton", "send GameMenuManager IsFail");
        // The test sets the finished flag itself, so its reset after the callback shows that
        // reviving clears it. The joystick is back as soon as the video is requested. At 0.25 s
        // the halo sits at (0,-0.2,0) with a scale between 1.1 and 1.4, and 2.5 s later it is
        // gone.
        PlayerManager.levelIsFinished = true;
        Run("click VedioRewardResurgenceButton");
        Assert.Contains("java.util.HashMap.put(\"CallBackVedioAD\", \"VedioAD_Parameter_Resurgence\")", Host.JavaCalls);
        Assert.True(Shown("myJoyStickController"));
        Run("send MobileController CallBackVedioRewardAd ok", "wait 0.25");
        Assert.False(PlayerManager.levelIsFinished);
        Assert.True(Shown("haloEffectObject"));
        Assert.Equal(new Vector3(0, -0.2f, 0), GameObject.Find("haloEffectObject").transform.position);
        Assert.InRange(GameObject.Find("haloEffectObject").transform.localScale.x, 1.1f, 1.4f);
        Run("wait 2.5");
        Assert.False(Shown("haloEffectObject"));
    }

    [Fact]
    public void SuccessKeepsTheBestTimeAndOpensTheNextLevel()
    {
        Start();
        PlayLevel(1, 1);
        // 3.05 s shows as 00:03 for both this time and the best time. The first win sets stage 1's
        // done count to 1 and FirstPlayGame to 0. A slower replay of 5.05 s shows 00:05 but keeps
        // the best at 00:03 and the done count at 1.
        Run("click ContinueButton", "wait 3.05", "send GameMenuManager IsSuccess");
        Assert.True(Shown("successPanel"));
        Assert.Equal("00:03", TextOf("successPanel/thisTime"));
        Assert.Equal("00:03", TextOf("successPanel/bestTime"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageUnLockNum1"));
        Assert.Equal(0, PlayerPrefs.GetInt("FirstPlayGame", 1));
        Run("click AgainButton", "frames 1", "click ContinueButton", "wait 5.05", "send GameMenuManager IsSuccess");
        Assert.Equal("00:05", TextOf("successPanel/thisTime"));
        Assert.Equal("00:03", TextOf("successPanel/bestTime"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageUnLockNum1"));
    }

    [Fact]
    public void SuccessAtAStagesLastLevelOpensTheNextStage()
    {
        // Level index 11, the twelfth level of stage 3, starts with 11 done. Winning raises the
        // count to 12 and sets StageLock4 to 1, and Next goes to S4-1.
        Saved("MyNewStage=2", "MyNewCheckpoint=11", "StageUnLockNum3=11");
        Start();
        Run("load _GameMenu", "frames 1", "click ContinueButton", "send GameMenuManager IsSuccess");
        Assert.Equal(12, PlayerPrefs.GetInt("StageUnLockNum3"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageLock4"));
        Run("click ToNextButton", "frames 1");
        Assert.True(Shown("S4-1"));
    }

    [Fact]
    public void StageTwoPartsCarryTheirTimeIntoTheLastPart()
    {
        // Stage index 1 and checkpoint 10 give S2-11, which is played in three parts. Winning part
        // 1 after 3 s loads part 2 with no success panel and stores 3 under S2-11-1Time. Parts of
        // 3, 2 and 1 s add up to the shown 00:06, which is also stored as the best time.
        Saved("MyNewStage=1", "MyNewCheckpoint=10");
        Start();
        Run("load _GameMenu", "frames 1");
        Assert.True(Shown("S2-11-1"));
        Run("click ContinueButton", "wait 3.05", "send GameMenuManager IsSuccess", "frames 1");
        Assert.False(Shown("successPanel"));
        Assert.True(Shown("S2-11-2"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("S2-11-1Time"));
        Run("click ContinueButton", "wait 2.05", "send GameMenuManager IsSuccess", "frames 1");
        Assert.True(Shown("S2-11-3"));
        Run("click ContinueButton", "wait 1.05", "send GameMenuManager IsSuccess");
        Assert.Equal("00:06", TextOf("successPanel/thisTime"));
        Assert.Equal(6f, GameData._instance.GetOptimumTimeData(2, 11));
    }

    [Fact]
    public void NextGoesToTheNextLevelAndAfterTheLastLevelToTheSelection()
    {
        Start();
        PlayLevel(1, 1);
        // Next after S1-1 loads S1-2 with the buff offer. The prefs are then set to stage index 3
        // and checkpoint 5, so Again reloads as S4-6. Winning that level and pressing Next returns
        // to the selection scene with stage 4's list open.
        Run("click ContinueButton", "send GameMenuManager IsSuccess", "click ToNextButton", "frames 1");
        Assert.True(Shown("S1-2"));
        Assert.True(Shown("buffPanel"));

        PlayerPrefs.SetInt("MyNewStage", 3);
        PlayerPrefs.SetInt("MyNewCheckpoint", 5);
        Run("click ContinueButton", "click pauseButton", "click AgainButton", "frames 1", "click ContinueButton", "send GameMenuManager IsSuccess", "click ToNextButton", "frames 1");
        Assert.Equal(GameData.SelectionMenuSceneName, SceneManager.GetActiveScene().name);
        Assert.True(Shown("CheckpointSliderController4"));
    }

    [Fact]
    public void JoystickMovesThePlayerAndTheCameraFollows()
    {
        Start();
        PlayLevel(1, 1);
        Assert.False(Shown("myJoyStick"));
        Run("click ContinueButton");
        // The joystick appears only after Continue, parked at (-100,-100,0). A press moves it to
        // the touch point. Dragging 200 px up for 1 s moves the player to about y 3 at x 0, and
        // the camera keeps the same x and y at z -10. After the lift the player stays put, and the
        // knob recentres and fades to alpha 0.
        Assert.Equal(new Vector3(-100, -100, 0), GameObject.Find("myJoyStick").transform.position);
        Run("press 100 100");
        Assert.Equal(new Vector3(100, 100, 0), GameObject.Find("myJoyStick").transform.position);
        Run("drag 100 300", "wait 1");
        Transform player = GameObject.Find("Player").transform;
        Assert.Equal(0, player.position.x, 3);
        Assert.InRange(player.position.y, 2.9f, 3.1f);
        Assert.Equal(new Vector3(player.position.x, player.position.y, -10), GameObject.Find("Main Camera").transform.position);
        Run("lift", "wait 1");
        Assert.InRange(player.position.y, 2.9f, 3.1f);
        Assert.Equal(Vector2.zero, ((RectTransform)GameObject.Find("image").transform).anchoredPosition);
        Assert.Equal(0, Get<Image>("image").color.a);

        // Frames of another length than 1/60 s bring the knob back too.
        Run("press 100 100", "drag 100 300", "lift");
        // Ten frames of 0.03 s each.
        for (int i = 0; i < 10; i++) Host.Step(0.03f);
        Assert.Equal(Vector2.zero, ((RectTransform)GameObject.Find("image").transform).anchoredPosition);
        Assert.Equal(0, Get<Image>("image").color.a);
    }

    [Fact]
    public void OneVideoOpensTheNextLevelThreeVideosOpenTwo()
    {
        // With 6 levels done, level 7 is locked and offers the one-video button, and the request
        // carries the X1 parameter. After the ok callback, a frame and reopening the list, which
        // rebuilds it, level 7 is open and its button is gone. On level 8, the first two of three
        // callbacks only change the counter sprite to Num1 and Num2. The third sets the done count
        // to 8, which marks level 8 done, opens level 9 and puts the three-video button on level
        // 10.
        Saved("StageUnLockNum1=6");
        Start();
        Run("click ToSelectMenu", "frames 1", "click Stage1");
        Assert.True(Shown("Level7/Locked"));
        Run("click Level7/btnVedioRewardX1");
        Assert.Contains("java.util.HashMap.put(\"CallBackVedioAD\", \"VedioAD_Parameter_X1Vedio\")", Host.JavaCalls);
        Run("send MobileController CallBackVedioRewardAd ok", "frames 1", "click Stage1");
        Assert.True(Shown("Level7/Open"));
        Assert.False(Shown("Level7/btnVedioRewardX1"));

        for (int i = 1; i <= 2; i++)
        {
            Run("click Level8/btnVedioRewardX3", "send MobileController CallBackVedioRewardAd ok");
            Assert.Equal("Num" + i, Get<Image>("Level8/btnVedioRewardX3/Num").sprite.name);
        }
        Run("click Level8/btnVedioRewardX3", "send MobileController CallBackVedioRewardAd ok", "frames 1", "click Stage1");
        Assert.Equal(8, PlayerPrefs.GetInt("StageUnLockNum1"));
        Assert.True(Shown("Level8/Done"));
        Assert.True(Shown("Level9/Open"));
        Assert.True(Shown("Level10/btnVedioRewardX3"));
    }

    [Fact]
    public void AVideoUnlockIsKeptAfterTheProgramEnds()
    {
        Saved("FirstPlayGame=0", "StageUnLockNum1=10");
        // The real Main runs from console input ending in quit. Host.Reset and a fresh Start then
        // read the same folder again, so level 11 stays open only if the program saved the unlock
        // itself.
        System.Console.SetIn(new System.IO.StringReader("click ToSelectMenu\nframes 1\nclick Stage1\nclick Level11/btnVedioRewardX1\n"
            + "send MobileController CallBackVedioRewardAd ok\nquit\n"));
        Program.Main(new[] { Dir });

        Host.Reset();
        Start();
        Run("click ToSelectMenu", "frames 1", "click Stage1");
        Assert.True(Shown("Level11/Open"));
    }

    [Fact]
    public void VideosWatchedOnAStageAfterVisitingAnotherOpenTheShownStage()
    {
        Saved("FirstPlayGame=0", "StageUnLockNum1=10");
        Start();
        // The list visits stage 1, then stage 2, then stage 1 again before the videos. The three
        // level-12 rewards must then apply to stage 1, the stage shown, which marks level 12 done
        // and opens level 13.
        Run("click ToSelectMenu", "frames 1", "click Stage1", "key Escape", "click Stage2", "key Escape", "click Stage1");
        for (int i = 0; i < 3; i++) Run("click Level12/btnVedioRewardX3", "send MobileController CallBackVedioRewardAd ok");
        Run("frames 1", "click Stage1");
        Assert.True(Shown("Level12/Done"));
        Assert.True(Shown("Level13/Open"));
    }
}
