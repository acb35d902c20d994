/*
 * Shows the sound button's on or off icon. Start reads the state from MenuManager, and changei
 * flips the value kept in this component and swaps which icon is active. Values other than True or
 * False leave the icons as set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public GameObject isON;
    public GameObject isOFF;

    private int isSound = MenuManager.True;
	// Use this for initialization
	void Start ()
	{
	    isSound = MenuManager._instance.isSound;
        if (isSound == MenuManager.True)
        {
            isON.SetActive(true);
            isOFF.SetActive(false);
        }
        else if (isSound == MenuManager.False)
        {
            isON.SetActive(false);
            isOFF.SetActive(true);
        }
	}


    //声音按钮点击
    public void changei()
    {
        if (isSound == MenuManager.True)
        {
            isSound = MenuManager.False;
            isON.SetActive(false);
            isOFF.SetActive(true);
        }
        else if (isSound == MenuManager.False)
        {
            isSound = MenuManager.True;
            isON.SetActive(true);
            isOFF.SetActive(false);
        }
    }
}
