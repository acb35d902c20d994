/*
 * Switches from the stage page view to the checkpoint view: clicking a stage remembers its index,
 * activates and starts CheckpointController, then hides this object.
 */
using UnityEngine;

public class StageSelection : MonoBehaviour
{
	public SliderController SliderController;
	public int SelectCheckPointIndex {
		get {
			return selectCheckPointIndex;
		}
		set {
			selectCheckPointIndex = value;
		}
	}

	private int selectCheckPointIndex;
	public CheckpointController CheckpointController;

	// Use this for initialization
	void OnEnable ()
	{
		// When this object is enabled again, the slider jumps straight back to the remembered
		// page.
		this.SliderController.SliderControlStart (SelectCheckPointIndex);
	}

	public void StageOnClick (int index)
	{
		SelectCheckPointIndex = index;
		this.CheckpointController.gameObject.SetActive (true);
		this.CheckpointController.CheckpointControllerStart (index);
		this.gameObject.SetActive (false);

	}
}
