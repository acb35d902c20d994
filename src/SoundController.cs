/*
 * Shows one of two toggle objects for the sound setting, taking the starting state in Start from
 * MenuManager._instance.isSound, where 1 means on and 0 off. changei flips the local value and
 * swaps which object is active; any other value leaves both objects unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public GameObject isON;
    public GameObject isOFF;

    private int i = 1;
	// Use this for initialization
	void Start ()
	{
	    i = MenuManager._instance.isSound;
        if (i==1)
        {
            isON.SetActive(true);
            isOFF.SetActive(false);
        }
        else if (i==0)
        {
            isON.SetActive(false);
            isOFF.SetActive(true);
        }
	}


    //声音按钮点击
    public void changei()
    {
        if (i==1)
        {
            i = 0;
            isON.SetActive(false);
            isOFF.SetActive(true);
        }
        else if (i==0)
        {
            i = 1;
            isON.SetActive(true);
            isOFF.SetActive(false);
        }
    }
}
