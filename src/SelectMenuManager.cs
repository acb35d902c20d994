/*
 * Chooses which selection view to show when the select scene opens, and handles Back and button
 * presses. Awake reads the last saved stage index from PlayerPrefs unless GameData.isFirstPlayGame
 * is set, in which case the index stays 0. Start then opens either the stage view at that index or
 * the checkpoint view with it, depending on GameData._instance.isMainToSelect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectMenuManager : MonoBehaviour {
    public StageSelection stageGameObject;
    public CheckpointController checkpointGameObject;
    int myNewStageIndex;			
    void Awake()
    {
        if (!GameData.isFirstPlayGame)
        {
            myNewStageIndex = PlayerPrefs.GetInt("MyNewStage",0);
        }
    }
	void Start () {
        if (GameData._instance.isMainToSelect)
        {
            stageGameObject.SelectCheckPointIndex = myNewStageIndex;
            stageGameObject.gameObject.SetActive(true);
        }
        else
        {
            checkpointGameObject.gameObject.SetActive(true);
            checkpointGameObject.CheckpointControllerStart(myNewStageIndex);
        }
	}
	
	void Update ()
    {
	    // Escape returns to the main menu from the stage view, or goes back a step inside the
	    // checkpoint view.
	    if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (stageGameObject.isActiveAndEnabled)
            {
                ToMainMenu();
            }
            else if (checkpointGameObject.isActiveAndEnabled)
            {
                checkpointGameObject.CheckpointControllerBack();
            }
        }
	}

    public void ToMainMenu()
    {
        SceneManager.LoadScene(GameData.MainMenuSceneName);
    }

    public void ButtonOnClick(int MyNewCheckpoint)
    {
        // Stores the chosen stage and checkpoint and sets MyNewThreeNum to 0, then saves before
        // the game scene is loaded.
        PlayerPrefs.SetInt("MyNewStage", stageGameObject.SelectCheckPointIndex);
        PlayerPrefs.SetInt("MyNewCheckpoint", MyNewCheckpoint);
        PlayerPrefs.SetInt("MyNewThreeNum", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(GameData.GameMenuSceneName);
    }
}
