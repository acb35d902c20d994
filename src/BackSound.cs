/*
 * Keeps the attached AudioSource enabled only while the active scene has build index 0 or 1, and
 * re-checks about once a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackSound : MonoBehaviour {
    public AudioSource sound;
    public bool can = true;

	void Update () {
        if (can)
        {
            // The coroutine clears can on its first line, so one check is running at a time; it
            // sets can back after its one-second wait.
            StartCoroutine(playSound());
        }
        
	}

    public IEnumerator playSound()
    {
        can = !can;
        if (SceneManager.GetActiveScene().buildIndex == 0 || SceneManager.GetActiveScene().buildIndex == 1)
        {
            sound.enabled = true;
        }
        else
        {
            sound.enabled = false;
        }

        yield return new WaitForSeconds(1);
        can = !can;
    }
}
