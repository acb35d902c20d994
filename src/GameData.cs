/*
 * A single persistent object holds the scene names, the first-play flag and access to per-level
 * times stored in PlayerPrefs. Awake keeps the first instance across scene loads and reads the
 * first-play flag. InitialData wipes all prefs and seeds every level time to -1, with only chapter
 * 1 unlocked. The getters and setters build the same key strings, so a time written through one is
 * read back through the other. timeConversion turns a second count into a "mm:ss" label.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData _instance;
    public static string MainMenuSceneName = "_MainMenu";
    public static string SelectionMenuSceneName = "_SelectionMenu";
    public static string GameMenuSceneName = "_GameMenu";
    public static bool isFirstPlayGame = true;
    public bool isMainToSelect = true;

    private float getTimeData;
    private float getOptimumTimeData;
    private int minute;
    private int seconds;
    private string minutestr;
    private string secondsstr;

    void Awake()
    {
        // A copy arriving with a later scene destroys itself, so _instance always points at the
        // first one.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this.gameObject);

        if (PlayerPrefs.GetInt("FirstPlayGame", 1) == 1)
        {
            isFirstPlayGame = true;
        }
        else
        {
            isFirstPlayGame = false;
        }
    }

    public void InitialData()
    {
        // DeleteAll also clears the sound setting and the saved level selection, not only times.
        PlayerPrefs.DeleteAll();
        //基础关卡第一章
        for (int i = 1; i <= 24; i++)
        {
            PlayerPrefs.SetFloat("S1-" + i + "Time", -1);
        }
        // Only chapter 1 starts unlocked, and 0 checkpoints are marked cleared in each chapter.
        PlayerPrefs.SetInt("StageLock" + 1, 1);
        PlayerPrefs.SetInt("StageUnLockNum" + 1, 0);

        //基础关卡第二章
        for (int i = 1; i <= 18; i++)
        {
            // Checkpoints 1 to 10 of chapter 2 have two parts and 11 to 18 have three, for example
            // "S2-12-3Time".
            if (i <= 10)
            {
                PlayerPrefs.SetFloat("S2-" + i + "-1" + "Time", -1);
                PlayerPrefs.SetFloat("S2-" + i + "-2" + "Time", -1);
            }
            else
            {
                PlayerPrefs.SetFloat("S2-" + i + "-1" + "Time", -1);
                PlayerPrefs.SetFloat("S2-" + i + "-2" + "Time", -1);
                PlayerPrefs.SetFloat("S2-" + i + "-3" + "Time", -1);
            }
        }
        PlayerPrefs.SetInt("StageLock" + 2, 0);
        PlayerPrefs.SetInt("StageUnLockNum" + 2, 0);

        //基础关卡第三章
        for (int i = 1; i <= 12; i++)
        {
            PlayerPrefs.SetFloat("S3-" + i + "Time", -1);
        }
        PlayerPrefs.SetInt("StageLock" + 3, 0);
        PlayerPrefs.SetInt("StageUnLockNum" + 3, 0);

        //基础关卡第四章
        for (int i = 1; i <= 6; i++)
        {
            PlayerPrefs.SetFloat("S4-" + i + "Time", -1);
        }
        PlayerPrefs.SetInt("StageLock" + 4, 0);
        PlayerPrefs.SetInt("StageUnLockNum" + 4, 0);
        //解锁进阶模式
        PlayerPrefs.SetInt("StageLock" + 5, 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only chapter 2 keys carry a part number: (2, 3, 1) reads "S2-3-1Time", while (1, 5) reads
    /// "S1-5Time" and ignores threeNum.
    /// </summary>
    public float GetTimeData(int stageNum,int checkpointNum,int threeNum=0)
    {
        if (stageNum == 2)
        {
            // With no default given, a missing key reads as 0 rather than the -1 that InitialData
            // seeds.
            getTimeData = PlayerPrefs.GetFloat("S" + stageNum + "-" + checkpointNum + "-" + threeNum + "Time");
        }
        else
        {
            getTimeData = PlayerPrefs.GetFloat("S" + stageNum + "-" + checkpointNum + "Time");
        }

        return getTimeData;
    }

    public void SetTimeData(float time,int stageNum, int checkpointNum, int threeNum = 0)
    {
        if (stageNum == 2)
        {
            PlayerPrefs.SetFloat("S" + stageNum + "-" + checkpointNum + "-" + threeNum + "Time", time);
        }
        else
        {
            PlayerPrefs.SetFloat("S" + stageNum + "-" + checkpointNum + "Time", time);
        }
    }

    public float GetOptimumTimeData(int stageNum, int checkpointNum)
    {
        // Defaults to -1, so callers can treat any value of 0 or less as "no best time yet".
        getOptimumTimeData = PlayerPrefs.GetFloat("S" + stageNum + "-" + checkpointNum + "OptimumTime",-1);
        return getOptimumTimeData;
    }

    public void SetOptimumTimeData(float optimumTime, int stageNum, int checkpointNum)
    {
        PlayerPrefs.SetFloat("S" + stageNum + "-" + checkpointNum + "OptimumTime",optimumTime);

    }

    public string timeConversion(float time)
    {

        // The float is cut to whole seconds first: 125.7 gives minute 2 and seconds 5, so the
        // result is "02:05".
        minute = (int)time / 60;
        seconds = (int)time % 60;

        if (minute > 0)
        {
            if (minute < 10)
            {
                minutestr = "0" + minute;
            }
            else
            {
                // Minutes of 100 or more are printed in full, for example "120:00".
                minutestr = minute.ToString();
            }
        }else
        {
            minutestr = "00";
        }

        if (seconds > 0)
        {
            if (seconds < 10)
            {
                secondsstr = "0" + seconds;
            }
            else
            {
                secondsstr = seconds.ToString();
            }
        }else
        {
            // A negative time, such as the -1 seed, leaves both parts at or below 0, so it shows
            // as "00:00".
            secondsstr = "00";
        }

        return (minutestr+":"+secondsstr);
    }
}
