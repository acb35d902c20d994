/*
 * Shows a stage's checkpoints as screens of six in a horizontal scroll view. Each checkpoint is
 * marked as cleared, current or locked from the unlock count saved in PlayerPrefs, and
 * video-reward buttons are added once six or more are cleared. Awake builds the checkpoint states
 * and the scroll spacing. CheckpointSliderControlStart, the arrow handlers and a drag release
 * (OnPointerUp, then Update, then StartSliding) all set screenNum and mTargetValue, and Update
 * eases the scrollbar toward that target. The reward callbacks write PlayerPrefs and reload the
 * selection menu scene so Awake rebuilds the states.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class CheckpointSliderController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened controller.
	/// </summary>
	public static CheckpointSliderController _instance; 

	[SerializeField]
	public int stageIndex = 1;

	public Scrollbar m_Scrollbar;
	public ScrollRect m_ScrollRect;

	public GameObject[] spotList;
	public GameObject leftButton;
	public GameObject rightButton;

	public GameObject[] checkpointList;

	public GameObject btnVedioRewardX3;
	public GameObject btnVedioRewardX1;
	public Sprite[] spritesVedio3;

	/// <summary>
	/// Scrollbar value that Update eases toward: the screen index times twice UnitDistance.
	/// </summary>
	private float mTargetValue;
	private bool mNeedMove;
	private int screenNum = 0;
	private int myNewCheckpointIndex;
	/// <summary>
	/// Count of unlocked checkpoints for this stage; checkpoints below it are cleared and the one
	/// at it is current.
	/// </summary>
	private int checkpointIndex;
	private int distance;
	private float UnitDistance;

	private const float MOVE_SPEED = 1f;
	private const float SMOOTH_TIME = 0.3f;

	private float mMoveSpeed;
	private bool isPointerUp;
	// Use this for initialization
	void Awake ()
	{
		_instance = this;

		checkpointIndex = PlayerPrefs.GetInt ("StageUnLockNum" + stageIndex, 0);

		// With 18 checkpoints there are 3 screens, so distance is 18/6*2-2 = 4 and UnitDistance is
		// 0.25. The screens then sit at 0, 0.5 and 1, and UnitDistance is half the gap between
		// them. With 6 checkpoints the formula gives 0, so Max keeps it at 1 and the division
		// below stays valid.
		distance = Mathf.Max (checkpointList.Length / 6 * 2 - 2, 1);

		UnitDistance = 1 / (float)distance;


		for (int i = 0; i < checkpointList.Length; i++) {
			
			// Cleared checkpoints show children 0 and 3. Child 3's Text gets the best time
			// GameData holds for level i + 1, since levels are counted from one there.
			if (i < checkpointIndex) {//已解锁
				checkpointList [i].transform.GetChild (0).gameObject.SetActive (true);
				checkpointList [i].transform.GetChild (1).gameObject.SetActive (false);
				checkpointList [i].transform.GetChild (2).gameObject.SetActive (false);
				checkpointList [i].transform.GetChild (3).gameObject.SetActive (true);
				Text timeText = checkpointList [i].transform.GetChild (3).GetComponent<Text > ();
				timeText.text = GameData._instance.timeConversion (GameData._instance.GetOptimumTimeData (stageIndex, i + 1));

			} else if (i == checkpointIndex) {//最外一关
				checkpointList [i].transform.GetChild (0).gameObject.SetActive (false);
				// The current checkpoint shows child 1 only when nothing is cleared yet, otherwise
				// child 2.
				checkpointList [i].transform.GetChild (1).gameObject.SetActive (checkpointIndex.Equals (0));
				checkpointList [i].transform.GetChild (2).gameObject.SetActive (!checkpointIndex.Equals (0));
				checkpointList [i].transform.GetChild (3).gameObject.SetActive (false);
				if (checkpointIndex < 6)//小于6关没有视频广告事件！
					continue;
				// Once "VedioX1" is set, the current checkpoint switches to the child 1 layout
				// instead of getting an ad button.
				if (PlayerPrefs.GetInt ("VedioX1") > 0) {
					checkpointList [i].transform.GetChild (0).gameObject.SetActive (false);
					checkpointList [i].transform.GetChild (1).gameObject.SetActive (true);
					checkpointList [i].transform.GetChild (2).gameObject.SetActive (false);
					checkpointList [i].transform.GetChild (3).gameObject.SetActive (false);
				} else {
					// The button is placed 200 units below the checkpoint's centre, and a click
					// asks MobileController for reward type 2.
					GameObject obj = Instantiate (btnVedioRewardX1, checkpointList [i].transform);
					obj.name = "btnVedioRewardX1";
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = new Vector3 (0, -200, 0);
					obj.GetComponent<Button > ().onClick.AddListener (
						delegate {
							MobileController.Instance.CallVedioReward(2);
						}
					);
				}
						
			} else {//未解锁
				checkpointList [i].transform.GetChild (0).gameObject.SetActive (false);
				checkpointList [i].transform.GetChild (1).gameObject.SetActive (false);
				checkpointList [i].transform.GetChild (2).gameObject.SetActive (true);
				checkpointList [i].transform.GetChild (3).gameObject.SetActive (false);
				// The triple-video button goes on the checkpoint one past the current one, and
				// only when six or more are cleared. Its fixed name lets CallBackVedioRewardX3
				// find it with GameObject.Find.
				if (checkpointIndex > 5 && i == (checkpointIndex + 1)) {
					GameObject obj = Instantiate (btnVedioRewardX3, checkpointList [i].transform);
					obj.name = "btnVedioRewardX3";
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = new Vector3 (0, -200, 0);
					obj.GetComponent<Button > ().onClick.AddListener (
						delegate {
							MobileController.Instance.CallVedioReward(3);
						}
					);


				}
			}
		}
	}
	public void CallBackVedioRewardX1 ()
	{

		// Stores the flag Awake checks for the current checkpoint, then reloads the menu scene so
		// the checkpoints are rebuilt with it.
		PlayerPrefs.SetInt ("VedioX1", 1);
		SceneManager.LoadScene (GameData.SelectionMenuSceneName);	
	}
	public void CallBackVedioRewardX3 ()
	{
		// The count persists across sessions in PlayerPrefs. The third call reaches 3, resets the
		// count, sets "VedioX1" and adds 2 to the stage's unlock count before reloading. The first
		// two calls only swap the button's "Num" image to spritesVedio3[1] or spritesVedio3[2].
		PlayerPrefs.SetInt ("VedioX3Count", PlayerPrefs.GetInt ("VedioX3Count") + 1);
		if (PlayerPrefs.GetInt ("VedioX3Count") >= 3) {

			PlayerPrefs.SetInt ("VedioX1", 1);
			PlayerPrefs.SetInt ("VedioX3Count", 0);
			PlayerPrefs.SetInt ("StageUnLockNum" + stageIndex, PlayerPrefs.GetInt ("StageUnLockNum" + stageIndex) + 2);
			SceneManager.LoadScene (GameData.SelectionMenuSceneName);		
		} else {
			GameObject buttonX3 = GameObject.Find ("btnVedioRewardX3");
			buttonX3.transform.Find ("Num").GetComponent<Image > ().sprite = spritesVedio3 [PlayerPrefs.GetInt ("VedioX3Count")];
		}
	}
	public void CheckpointSliderControlStart (bool isFirst = true)
	{

		
		if (isFirst) {
		
			// The opening screen is the one holding the saved newest checkpoint, six per screen:
			// checkpoint 13 gives screen 2.
			myNewCheckpointIndex = PlayerPrefs.GetInt ("MyNewCheckpoint", 0);
			screenNum = myNewCheckpointIndex / 6;
		} 

		mTargetValue = screenNum * 2 * UnitDistance;
		hideSpot ();
		spotList [screenNum].SetActive (true);
		// The first screen hides the left arrow and the last hides the right. A stage of exactly
		// six checkpoints hides both, which is why the first two checks exclude it. Other screens
		// show both.
		if (screenNum == 0 && checkpointList.Length != 6) {
			leftButton.SetActive (false);
			rightButton.SetActive (true);
		} else if (screenNum == (checkpointList.Length / 6 - 1)&& checkpointList.Length != 6) {

			leftButton.SetActive (true);
			rightButton.SetActive (false);
		} else if(checkpointList.Length == 6){
			
			leftButton.SetActive (false);
			rightButton.SetActive (false);
		}else {
			leftButton.SetActive (true);
			rightButton.SetActive (true);
		}
		// The first call snaps the scrollbar; later calls let Update animate it, with the
		// SmoothDamp velocity reset.
		if (isFirst) {
			
			m_Scrollbar.value = mTargetValue;
		} else {
			mNeedMove = true;
			mMoveSpeed = 0;
		}


	}
	public void OnPointerUp ()
	{
		// Update waits for the drag's fling to slow before snapping.
		isPointerUp = true;
		Debug.Log ("OnPointerUp");
	}


	void StartSliding ()
	{


		for (int i = 0; i < checkpointList.Length / 6; i++) {

			// Picks the first screen whose midpoint to the next screen is at or above the
			// scrollbar. With 18 checkpoints, a release at 0.6 fails the 0.25 bound and passes
			// 0.75, giving screen 1 and target 0.5.
			if (m_Scrollbar.value <= (2 * i + 1) * UnitDistance) {
				screenNum = i;
				mTargetValue = i * 2 * UnitDistance;
				hideSpot ();
				if (screenNum == 0 && checkpointList.Length != 6) {
					leftButton.SetActive (false);
					rightButton.SetActive (true);
				} else if (screenNum == (checkpointList.Length / 6 - 1) && checkpointList.Length != 6) {

					leftButton.SetActive (true);
					rightButton.SetActive (false);
				} else if (checkpointList.Length == 6) {

					leftButton.SetActive (false);
					rightButton.SetActive (false);
				} else {
					leftButton.SetActive (true);
					rightButton.SetActive (true);
				}
				spotList [i].SetActive (true);				
				break;
			}

		}



		mNeedMove = true;
		mMoveSpeed = 0;


	}

	void hideSpot ()
	{
		for (int i = 0; i < spotList.Length; i++) {
			spotList [i].SetActive (false);
		}
	}
	public void OnLeftButtonClick ()
	{
		// Clamped to the first screen before animating.
		screenNum--;
		if (screenNum < 0) {
			screenNum = 0;
		}		
		CheckpointSliderControlStart (false);		
	}
	public void OnRightButtonClick ()
	{
		screenNum++;	
		// Clamped to the last screen, checkpointList.Length / 6 - 1, before animating.
		if (screenNum > checkpointList.Length / 6 - 1) {
			
			screenNum = checkpointList.Length / 6 - 1;
		}

		CheckpointSliderControlStart (false);		
	}
	// Update is called once per frame
	void Update ()
	{
		if (isPointerUp) {

			// Snapping waits until the ScrollRect's inertia speed has dropped to 300 units per
			// second or less (90000 squared).
			if (m_ScrollRect.velocity.sqrMagnitude <= 90000) {

				isPointerUp = false;
				StartSliding ();
			}

		}

		if (mNeedMove) {
			// Within 0.001 of the target the value is set exactly and movement stops. Otherwise
			// SmoothDamp closes the gap in about SMOOTH_TIME seconds, carrying its velocity in
			// mMoveSpeed between frames.
			if (Mathf.Abs (m_Scrollbar.value - mTargetValue) < 0.001f) {
				m_Scrollbar.value = mTargetValue;
				mNeedMove = false;
				return;

			} else {
				m_Scrollbar.value = Mathf.SmoothDamp (m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);

			}

		}
	}
}
