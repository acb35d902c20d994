/*
 * Runs one level session. Awake keeps a single static instance and builds the level scene name
 * from saved stage, checkpoint and sub-level counters; Start loads that scene additively and opens
 * the buff panel. Update ticks a one-second timer through setTime and pulses a halo after a
 * revive. The Is* methods freeze play by hiding the joystick and swapping panels, and the button
 * handlers restore play, request reward videos through MobileController, or save progress to
 * PlayerPrefs and load the next scene. The counters read in Awake are the same ones that
 * ToNextButton advances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameMenuManager : MonoBehaviour {
    /// <summary>
    /// Points at the first instance to run Awake; any later instance destroys its own GameObject.
    /// </summary>
    public static GameMenuManager _instance;

    /// <summary>
    /// These three are 1-based, read from the 0-based values that ToNextButton stores.
    /// </summary>
    private int stageNum;
    private int checkpointNum;
    private int threeNum;
    /// <summary>
    /// Holds a name such as S1-5, or S2-3-1 for stage 2, which also carries a sub-level.
    /// </summary>
    private string LoadGameName;

    public PlayerManager playerManager;
    /// <summary>
    /// Gates the timer and the halo in Update; it is cleared whenever a panel takes over and set
    /// again when play resumes.
    /// </summary>
    public bool startTime;
    /// <summary>
    /// Holds the fraction of a second; uiTime holds the whole elapsed seconds shown in UITime.
    /// </summary>
    private float time;
    private float uiTime;

    public Text UITime;
    public Text thisTime;
    public Text bestTime;
    public GameObject myJoyStickController;
    public GameObject myJoyStickObject;
    public Transform haloEffectObject;
    public GameObject pauseButton;
    public GameObject buffSpeed;
    public GameObject buffInvincible;

    public GameObject pausePanel;
    public GameObject failPanel;
    public GameObject successPanel;
    public GameObject resurgencePanel;
    public GameObject buffPanel;

    /// <summary>
    /// Halo pulse state: showTime climbs to flickerTime and back to 0, isIncrease gives the
    /// direction, and each return to 0 uses up one flickerFrequency.
    /// </summary>
    private bool canFlick;
    private bool isIncrease;
    public float flickerTime;
    public float flickerScale;
    public int flickerFrequency;
    private float lerpTime;
    private float showTime;
    /// <summary>
    /// Allows one revive per level: the first IsFail offers it and the second shows the fail panel.
    /// </summary>
    private bool canResurgence;

    // Use this for initialization
    void Awake () {

        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;



        // Example: stored 0, 4, 0 gives stage 1, checkpoint 5 and the name "S1-5"; stored 1, 2, 1
        // gives "S2-3-2".
        stageNum = PlayerPrefs.GetInt("MyNewStage", 0) + 1;
        checkpointNum = PlayerPrefs.GetInt("MyNewCheckpoint", 0) + 1;
        threeNum = PlayerPrefs.GetInt("MyNewThreeNum", 0) + 1;
        if (stageNum == 2)
        {
            LoadGameName = "S" + stageNum + "-" + checkpointNum + "-" + threeNum;
        }
        else
        {
            LoadGameName = "S" + stageNum + "-" + checkpointNum;
        }
	}

    // Use this for initialization
    void Start()
    {
        // The additive load keeps this manager's scene alive beside the level scene.
        SceneManager.LoadScene(LoadGameName, LoadSceneMode.Additive);
        startTime = true;
        showTime = 0;
        canFlick = false;
        isIncrease = true;
        canResurgence = true;
        myJoyStickController.SetActive(true);
        myJoyStickObject.SetActive(true);

        // Stage 2 resumes the timer from the time stored for the earlier sub-level: sub-level 2
        // reads part 1 and sub-level 3 reads part 2, while sub-level 1 keeps the field's initial
        // 0.
        if (stageNum == 2)
        {
            if (threeNum == 2)
            {
                uiTime = GameData._instance.GetTimeData(stageNum, checkpointNum,1);
            }
            else if (threeNum == 3)
            {
                uiTime = GameData._instance.GetTimeData(stageNum, checkpointNum,2);
            }
        }
        else
        {
            uiTime = 0;
        }

        // startTime and the joystick stay off until ContinueButton or VedioRewardBuffButton closes
        // the buff panel.
        IsBuff();
    }

    /// <summary>
    /// The signature matches SceneManager.sceneLoaded; each call reopens the buff panel.
    /// </summary>
    public void LoadSceneCallBack(Scene scene, LoadSceneMode sceneType)
    {
        IsBuff();
    }


    void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
            {
                IsPause();
            }

        if (startTime)
        {
            // StartCoroutine runs setTime up to its yield at once, so the timer advances on every
            // frame while startTime is true.
            StartCoroutine(setTime());

            // Example: with flickerTime 0.5 and flickerScale 2, the x and z scale grows from 1 to
            // 2 over 0.5 s, shrinks back to 1, and flickerFrequency drops by one; y stays 0.01.
            if (canFlick && flickerFrequency > 0)
            {
                if (isIncrease)
                {
                    showTime += Time.deltaTime;
                    if (showTime >= flickerTime)
                    {
                        showTime = flickerTime;
                        isIncrease = false;
                    }
                    lerpTime = showTime / flickerTime;
                    haloEffectObject.localScale = new Vector3(Mathf.Lerp(1, flickerScale, lerpTime), 0.01f, Mathf.Lerp(1, flickerScale, lerpTime));
                }
                else
                {
                    showTime -= Time.deltaTime;
                    if (showTime <= 0)
                    {
                        showTime = 0;
                        isIncrease = true;
                        flickerFrequency--;
                    }
                    lerpTime = showTime / flickerTime;
                    haloEffectObject.localScale = new Vector3(Mathf.Lerp(1, flickerScale, lerpTime), 0.01f, Mathf.Lerp(1, flickerScale, lerpTime));
                }
            }
            else if (canFlick && flickerFrequency <= 0)
            {
                // Once the pulses run out, the halo is hidden and stops updating.
                canFlick = false;
                haloEffectObject.gameObject.SetActive(false);
            }

        }
    }

    IEnumerator setTime()
    {
        // Subtracting 1 instead of resetting carries the remainder, so 1.02 leaves 0.02 toward the
        // next second.
        time += Time.deltaTime;
        if (time >= 1.0f)
        {
            uiTime += 1;
            UITime.text = GameData._instance.timeConversion(uiTime);
            time -= 1;
        }
        yield return 0;
    }

    public void onDialog(GameObject dialog)
    {
        dialog.SetActive(true);
    }

    public void closeDialog(GameObject dialog)
    {
        if (dialog.activeSelf){
            dialog.SetActive(false);
        }
    }

    public void IsPause()
    {
        // Only pause and the final fail or success set timeScale to 0; the buff and resurgence
        // panels leave time running.
        startTime = false;
        myJoyStickController.SetActive(false);
        myJoyStickObject.SetActive(false);
        Time.timeScale = 0;
        closeDialog(pauseButton);
        onDialog(pausePanel);
    }

    public void IsBuff()
    {
        startTime = false;
        myJoyStickController.SetActive(false);
        myJoyStickObject.SetActive(false);
        closeDialog(pauseButton);
        onDialog(buffPanel);
    }

    public void IsResurgence()
    {
        startTime = false;
        myJoyStickController.SetActive(false);
        myJoyStickObject.SetActive(false);
        closeDialog(pauseButton);
        onDialog(resurgencePanel);
    }

    public void IsFail()
    {
        // The first failure opens the revive offer and spends canResurgence; any later failure
        // freezes time and shows the fail panel.
        if (canResurgence)
        {
            IsResurgence();
            canResurgence = false;
        }
        else
        {
            startTime = false;
            myJoyStickController.SetActive(false);
            myJoyStickObject.SetActive(false);
            Time.timeScale = 0;
            closeDialog(resurgencePanel);
            closeDialog(pauseButton);
            onDialog(failPanel);
        }
    }

    public void IsSuccess()
    {
        startTime = false;
        myJoyStickController.SetActive(false);
        myJoyStickObject.SetActive(false);
        PlayerPrefs.SetInt("VedioX1", 0);
        if (GameData.isFirstPlayGame)
        {
            PlayerPrefs.SetInt("FirstPlayGame", 0);
            PlayerPrefs.Save();
            GameData.isFirstPlayGame = false;
        }

        // Stage 2 checkpoints 1–10 have two sub-levels and later ones have three. Finishing a
        // sub-level that is not the last stores its time and moves straight on without the success
        // panel; for example, 2-4-1 saves and goes on, while 2-12-3 takes the else branch.
        if ((stageNum==2 && checkpointNum<=10 && threeNum!=2)||(stageNum==2 && checkpointNum > 10 && threeNum !=3))
        {
            GameData._instance.SetTimeData(uiTime, stageNum, checkpointNum, threeNum);
            PlayerPrefs.Save();
            ToNextButton();
        }
        else
        {
            thisTime.text = GameData._instance.timeConversion(uiTime);
            // A stored best of 0 or less counts as none, so the first finish always becomes the
            // best.
            if (GameData._instance.GetOptimumTimeData(stageNum, checkpointNum) <= 0 || (uiTime < GameData._instance.GetOptimumTimeData(stageNum, checkpointNum)))
            {
                GameData._instance.SetOptimumTimeData(uiTime, stageNum, checkpointNum);
                PlayerPrefs.Save();
                bestTime.text = GameData._instance.timeConversion(uiTime);
            }
            else
            {
                bestTime.text = GameData._instance.timeConversion(GameData._instance.GetOptimumTimeData(stageNum, checkpointNum));
            }

            // Unlocking happens only while the next stage is locked and this checkpoint directly
            // follows the stored unlock count, so replaying earlier checkpoints changes nothing.
            // The last checkpoint of stages 1–4 (24, 18, 12, 6) also unlocks the next stage.
            if (PlayerPrefs.GetInt("StageLock" + (stageNum + 1), 0) == 0 && PlayerPrefs.GetInt("StageUnLockNum" + stageNum, 0) == (checkpointNum - 1))
            {
                if (stageNum == 1)
                {
                    if (checkpointNum == 24)
                    {
                        PlayerPrefs.SetInt("StageLock" + (stageNum + 1), 1);
                    }
                    PlayerPrefs.SetInt("StageUnLockNum" + stageNum, checkpointNum);
                }
                else if (stageNum == 2)
                {
                    if (checkpointNum == 18)
                    {
                        PlayerPrefs.SetInt("StageLock" + (stageNum + 1), 1);
                    }
                    PlayerPrefs.SetInt("StageUnLockNum" + stageNum, checkpointNum);
                }
                else if (stageNum == 3)
                {
                    if (checkpointNum == 12)
                    {
                        PlayerPrefs.SetInt("StageLock" + (stageNum + 1), 1);
                    }
                    PlayerPrefs.SetInt("StageUnLockNum" + stageNum, checkpointNum);
                }
                else if (stageNum == 4)
                {
                    if (checkpointNum == 6)
                    {
                        PlayerPrefs.SetInt("StageLock" + (stageNum + 1), 1);
                    }
                    PlayerPrefs.SetInt("StageUnLockNum" + stageNum, checkpointNum);
                }
            }

            PlayerPrefs.Save();

            Time.timeScale = 0;
            closeDialog(pauseButton);
            onDialog(successPanel);
        }
    }

    public void VedioRewardBuffButton()
    {
        // Play resumes here at once; the buff itself is applied only when CallBackVedioRewardBuff
        // is called.
        UnitySingleton<MobileController>.Instance.CallVedioReward(0);
        closeDialog(buffPanel);
        onDialog(pauseButton);
        Time.timeScale = 1;
        startTime = true;
        myJoyStickController.SetActive(true);
        myJoyStickObject.SetActive(true);
    }

    //Android返回
    public void CallBackVedioRewardBuff()
    {
        buffSpeed.SetActive(true);
        buffInvincible.SetActive(true);
        playerManager.SetBuff();
    }

    public void VedioRewardResurgenceButton()
    {
        UnitySingleton<MobileController>.Instance.CallVedioReward(1);
        closeDialog(resurgencePanel);
        onDialog(pauseButton);
        Time.timeScale = 1;
        startTime = true;
        // Clears the finished flag so the revived run is treated as ongoing.
        PlayerManager.levelIsFinished = false;
        myJoyStickController.SetActive(true);
        myJoyStickObject.SetActive(true);
    }

    public void CallBackVedioRewardResurgence()
    {
        // Starts two halo pulses, which Update handles, and shows both buff icons before
        // PlayerManager applies the revive.
        canFlick = true;
        isIncrease = true;
        flickerFrequency = 2;
        haloEffectObject.gameObject.SetActive(true);
        buffSpeed.SetActive(true);
        buffInvincible.SetActive(true);
        playerManager.SetResurgence();
    }

    public void ContinueButton()
    {
        closeDialog(pausePanel);
        closeDialog(buffPanel);
        onDialog(pauseButton);
        Time.timeScale = 1;
        startTime = true;
        myJoyStickController.SetActive(true);
        myJoyStickObject.SetActive(true);
    }

    public void AgainButton()
    {
        Time.timeScale = 1;
        // Reloading the menu scene replays the same level, because the saved counters are
        // unchanged.
        SceneManager.LoadScene(GameData.GameMenuSceneName);
    }

    public void ToSelectMenu(){
        Time.timeScale = 1;
        GameData._instance.isMainToSelect = false;
        SceneManager.LoadScene(GameData.SelectionMenuSceneName);
    }

    /// <summary>
    /// Stores the counters 0-based so that the next Awake's +1 lands on the following level. For
    /// example, at 1-5 it stores MyNewCheckpoint 5, which the next Awake reads as checkpoint 6.
    /// </summary>
    public void ToNextButton()
    {
        Time.timeScale = 1;

        if (stageNum == 1)
        {
            if (checkpointNum != 24)
            {
                PlayerPrefs.SetInt("MyNewCheckpoint", checkpointNum);
            }
            else
            {
                // After 1-24 the stored stage 1 becomes stageNum 2 with reset counters, giving
                // S2-1-1.
                PlayerPrefs.SetInt("MyNewStage", stageNum);
                PlayerPrefs.SetInt("MyNewCheckpoint", 0);
                PlayerPrefs.SetInt("MyNewThreeNum", 0);
            }
        }
        else if (stageNum == 2)
        {
            // Storing threeNum moves to the next sub-level; after the last sub-level the
            // checkpoint advances and the sub-level resets.
            if (checkpointNum <= 10)
            {
                if (threeNum != 2)
                {
                    PlayerPrefs.SetInt("MyNewThreeNum", threeNum);
                }
                else
                {
                    PlayerPrefs.SetInt("MyNewCheckpoint", checkpointNum);
                    PlayerPrefs.SetInt("MyNewThreeNum", 0);
                }
            }
            else if (checkpointNum > 10)
            {
                if (threeNum != 3)
                {
                    PlayerPrefs.SetInt("MyNewThreeNum", threeNum);
                }
                else
                {
                    if (checkpointNum != 18)
                    {
                        PlayerPrefs.SetInt("MyNewCheckpoint", checkpointNum);
                        PlayerPrefs.SetInt("MyNewThreeNum", 0);
                    }
                    else
                    {
                        // After 2-18-3 the next Awake reads stage 3, checkpoint 1.
                        PlayerPrefs.SetInt("MyNewStage", stageNum);
                        PlayerPrefs.SetInt("MyNewCheckpoint", 0);
                        PlayerPrefs.SetInt("MyNewThreeNum", 0);
                    }
                }
            }
        }
        else if (stageNum == 3)
        {
            if (checkpointNum != 12)
            {
                PlayerPrefs.SetInt("MyNewCheckpoint", checkpointNum);
            }
            else
            {
                // After 3-12 the next Awake reads stage 4, checkpoint 1.
                PlayerPrefs.SetInt("MyNewStage", stageNum);
                PlayerPrefs.SetInt("MyNewCheckpoint", 0);
            }
        }
        else if (stageNum == 4)
        {
            if (checkpointNum != 6)
            {
                PlayerPrefs.SetInt("MyNewCheckpoint", checkpointNum);
            }
            else
            {
                // Stored 3 and 5 become stage 4, checkpoint 6 on the next Awake, so the final
                // level stays selected while the player goes to the selection menu.
                PlayerPrefs.SetInt("MyNewStage", 3);
                PlayerPrefs.SetInt("MyNewCheckpoint", 5);
            }
        }
        PlayerPrefs.Save();

        if (stageNum == 4 && checkpointNum == 6)
        {
            ToSelectMenu();
        }
        else
        {
            SceneManager.LoadScene(GameData.GameMenuSceneName);
        }
    }

    public void SetHaloEffect(Transform Player)
    {
        // Places the halo 0.2 units below the player at base scale; Update pulses it while
        // canFlick is set and flickerFrequency is above 0.
        haloEffectObject.position = Player.position- new Vector3(0, 0.2f, 0);
        haloEffectObject.localScale = new Vector3(1, 0.01f, 1);
        canFlick = true;
    }

    public void HideHaloEffect()
    {
        haloEffectObject.gameObject.SetActive(false);
        buffSpeed.SetActive(false);
        buffInvincible.SetActive(false);
    }
}
