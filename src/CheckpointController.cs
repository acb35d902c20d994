/*
 * Switches between the stage screen and one chapter's level panel. CheckpointControllerStart
 * records the 0-based chapter in StageSelection, shows only that chapter's panel, makes it the
 * shared instance and starts it. CheckpointControllerBack reverses the screens.
 */
using UnityEngine;

public class CheckpointController : MonoBehaviour
{
    public StageSelection StageSelection;
    public CheckpointSliderController[] CheckpointSliderControllers;   //四个章节的关卡面板，按章节顺序

    //显示第stage章（从0开始）的关卡面板；上次玩的那一章翻到上次玩的关卡所在页
    public void CheckpointControllerStart(int stage)
    {
        StageSelection.SelectCheckPointIndex = stage;
        for (int i = 0; i < CheckpointSliderControllers.Length; i++)
        {
            CheckpointSliderControllers[i].gameObject.SetActive(i == stage);
        }
        CheckpointSliderController._instance = CheckpointSliderControllers[stage];   //视频奖励给显示的这一章
        // MyNewStage is compared as a 0-based chapter. With nothing saved, chapter 0 counts as the
        // last one played.
        CheckpointSliderControllers[stage].CheckpointSliderControlStart(stage == PlayerPrefs.GetInt("MyNewStage", 0));
    }

    //返回章节选择
    public void CheckpointControllerBack()
    {
        gameObject.SetActive(false);
        StageSelection.gameObject.SetActive(true);
    }
}
