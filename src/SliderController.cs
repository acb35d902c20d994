/*
 * Pages a scroll view across four fixed positions, scrollbar 0, 1/3, 2/3 and 1, with one dot per
 * page and left/right arrows. SliderControlStart and the arrow handlers set the page directly.
 * After a drag, OnPointerUp sets a flag, Update waits for the fling to slow, and StartSliding
 * picks the nearest page. Update then eases the scrollbar to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
	public Scrollbar m_Scrollbar;
	public ScrollRect m_ScrollRect;


	public GameObject[] spotList;
	public GameObject leftButton;
	public GameObject rightButton;



	private int sliderIndex;
	private float mTargetValue;
	private bool mNeedMove;
	/// <summary>
	/// Half the 1/3 gap between pages, used as the snapping boundary.
	/// </summary>
	private const float UnitDistance = 1f / 6;
	private const float MOVE_SPEED = 1f;
	private const float SMOOTH_TIME = 0.3f;

	private float mMoveSpeed;
	private bool isPointerUp;

	public void SliderControlStart (int index, bool isFirst = true)
	{
		sliderIndex = index;
		// An index outside 0–3 matches no case: dots, arrows and target stay as they were, though
		// sliderIndex still takes the value.
		switch (index) {
		case 0:	
			mTargetValue = 0;
			hideSpot ();
			spotList [0].SetActive (true);
			leftButton.SetActive (false);
			rightButton.SetActive (true);
			break;
		case 1:	
			mTargetValue = 1f / 3;
			hideSpot ();
			spotList [1].SetActive (true);
			leftButton.SetActive (true);
			rightButton.SetActive (true);
			break;
		case 2:
			mTargetValue = 2f / 3;
			hideSpot ();
			spotList [2].SetActive (true);
			leftButton.SetActive (true);
			rightButton.SetActive (true);
			break;
		case 3:

			mTargetValue = 1;
			hideSpot ();
			spotList [3].SetActive (true);
			leftButton.SetActive (true);
			rightButton.SetActive (false);
			break;

		default:
			break;
		}
		// The first call snaps the scrollbar; later calls animate it from Update with its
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
		isPointerUp = true;
		Debug.Log ("OnPointerUp");
	}


	void StartSliding ()
	{
		// The boundaries sit halfway between pages, at 1/6, 1/2 and 5/6. A release at 0.55 fails
		// the first two and lands on page 2, target 2/3.
		if (m_Scrollbar.value <= UnitDistance) {
			sliderIndex = 0;
			mTargetValue = 0;
			hideSpot ();
			spotList [0].SetActive (true);
			leftButton.SetActive (false);
			rightButton.SetActive (true);
		} else if (m_Scrollbar.value <= 0.5f) {
			sliderIndex = 1;
			mTargetValue = 1f / 3;
			hideSpot ();
			spotList [1].SetActive (true);
			leftButton.SetActive (true);
			rightButton.SetActive (true);
		} else if (m_Scrollbar.value <= (2f/3) + UnitDistance) {
			sliderIndex = 2;
			mTargetValue = 2f / 3;
			hideSpot ();					
			spotList [2].SetActive (true);
			leftButton.SetActive (true);
			rightButton.SetActive (true);
		} else {
			sliderIndex = 3;
			mTargetValue = 1;
			hideSpot ();
			spotList [3].SetActive (true);
			leftButton.SetActive (true);
			rightButton.SetActive (false);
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
		sliderIndex--;
		if (sliderIndex < 0) {
			sliderIndex = 0;
		}		
		SliderControlStart (sliderIndex, false);		
	}
	public void OnRightButtonClick ()
	{
		sliderIndex++;	
		// Clamped to the last of the four pages.
		if (sliderIndex > 3) {
			sliderIndex = 3;
		}

		SliderControlStart (sliderIndex, false);		
	}
	// Update is called once per frame
	void Update ()
	{
		if (isPointerUp) {
			
			// Same release threshold as the checkpoint slider: inertia speed at most 300 units per
			// second.
			if (m_ScrollRect.velocity.sqrMagnitude <= 90000) {

				isPointerUp = false;
				StartSliding ();
			}

		}

		if (mNeedMove) {
			// Within 0.001 the value is set exactly and easing stops.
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
