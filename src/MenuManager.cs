/*
 * Drives the main menu. Awake registers the instance, applies the saved sound setting, starts the
 * platform SDK calls and the mobile controller. Escape freezes time and opens the quit prompt, and
 * the buttons resume, quit, open level selection or toggle sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
    public static MenuManager _instance;
    public const int True = 1;
    public const int False = 0;
    public const string MENU_NAME = "MainMenu";
    public const string LEVEL_KEY = "LockLevel";
    public const string TIME_KEY = "LevelTime";
    public const string L_KEY = "Level";
    public const string SOUND= "Sound";           // 声音设置
    public const string FIRST_GAME_CHECK = "FirstGame";

    public bool startTime;
    private GameObject timetext;
    private PlayerManager playerManager;
    private Collider playerCollider;
    private KeyJoystickEvent playerKey;
    private float time;
    public int gametime;                //现在的时间
    public int thisTime;                //这局所花时间
    private int index;
    private int i;
    public const int levelMenuIndex = 17;
    public GameObject QuitUIObject;             //退出提示框
    public GameObject YouFailed;
    public int isSound = True;          //是否有声音
    public KeyGroup m_keyGroup;
    private GameObject player;
    private int time1;
    private int time2;
    private int time3;

    void Awake()
    {

        // Assigned without a check, so each new instance replaces the one before.
        _instance = this;
        // The setting is stored as 1 or 0, so it is used directly as the listener volume.
        isSound = PlayerPrefs.GetInt(SOUND, True);
        AudioListener.volume = isSound;

        // The login call passes this device's hardware ID from GetHardID.
        ReYunGame.Instance.Game_Init("YOUR_REYUN_APP_KEY", "meizu");
        ReYunGame.Instance.Game_Login(Singleton<MobileUtil>.Instance.GetHardID(), ReYunGame.Gender.reyun_m, "1", "1", 1, "1");

        UnitySingleton<MobileController>.Instance.AwakeFun();
    }

    // Use this for initialization
    void Start () {
    }

    public void NoQuitGame()
    {
        Time.timeScale = 1;
        QuitUIObject.SetActive(false);
    }

    public void QuitGame()
    {
        Time.timeScale = 1;
        Application.Quit();             //退出游戏
    }

    public void ToSelectMenu()
    {
        // Marks that the selection menu was reached from the main menu. This depends on
        // GameData._instance already existing.
        GameData._instance.isMainToSelect = true;
        SceneManager.LoadScene(GameData.SelectionMenuSceneName);
    }

    public void changeSound()
    {
        // Switches between 1 and 0 and saves the choice. Any other stored value is left unchanged.
        if (isSound == False)
        {
            isSound = True;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt(SOUND, True);
        }
        else if (isSound == True)
        {
            isSound = False;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt(SOUND, False);
        }
        PlayerPrefs.Save();                     // 存储音量
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitUIObject.SetActive(true);
            // Time stays frozen until NoQuitGame or QuitGame sets the scale back to 1.
            Time.timeScale = 0;
        }
    }
}
