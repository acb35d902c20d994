/*
 * Cycles the Image through sprites every 0.1 s and pauses an extra 0.5 s after each full pass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingCNImage : MonoBehaviour
{
	private Image imageComponent;

	public Sprite[] sprites;
	/// <summary>
	/// Because it is static, the frame position carries over between instances and scene loads.
	/// </summary>
	static int index = 0;

	void Awake ()
	{
		imageComponent = transform.GetComponent<Image> ();        
	}

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (ChangeImage ());
	}

	IEnumerator ChangeImage ()
	{
		imageComponent.sprite = sprites [index];

		index++;
		yield return new WaitForSeconds (0.1f);


		if (index >= sprites.Length) {
			index = 0;
			yield return new WaitForSeconds (0.5f);
		}
		StartCoroutine (ChangeImage ());
	}	
}
