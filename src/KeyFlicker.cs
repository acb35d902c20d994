/*
 * Pulses the alpha of this object's Image between 0.1 and 1 by easing toward one end each frame
 * and switching direction when within 0.1 of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyFlicker : MonoBehaviour {

	private Image keyImage;

	// Use this for initialization
	void Start () {
		keyImage = transform.GetComponent<Image> ();
	}
	public float alphaSpeed = 5f;
	private bool isFlicker = true;

	private float alpha = 0.1f;
	private bool isShow = true;

	// Update is called once per frame
	void Update () {
		
		if (isFlicker) {

			if (isShow) {   //显示

				// Lerp with factor alphaSpeed * deltaTime closes that fraction of the gap per
				// frame, about 5 × 0.016 ≈ 8% at 60 fps, so the 0.1 threshold below is what
				// completes each fade.
				if (keyImage.color.a != alpha) {
					keyImage.color = new Color (keyImage.color.r, keyImage.color.g, keyImage.color.b,
						Mathf.Lerp (keyImage.color.a, alpha, alphaSpeed * Time.deltaTime));

					if (Mathf.Abs (alpha - keyImage.color.a) <= 0.1) {
						keyImage.color = new Color (keyImage.color.r, keyImage.color.g, keyImage.color.b,
							alpha);
						isShow = false;
					}
				}
			} else {            //隐藏

				if (keyImage.color.a != 1) {
					keyImage.color = new Color (keyImage.color.r, keyImage.color.g, keyImage.color.b,
						Mathf.Lerp (keyImage.color.a, 1, alphaSpeed * Time.deltaTime));

					if (Mathf.Abs (1 - keyImage.color.a) <= 0.1) {
						keyImage.color = new Color (keyImage.color.r, keyImage.color.g, keyImage.color.b,
							1);
						isShow = true;                               
					}
				}
			}
		}
		
	}
}
