/*
 * Starts loading a scene asynchronously on Start, using the static SceneName when it is set and
 * the Inspector's m_sceneName otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingCN : MonoBehaviour
{
	
	public string m_sceneName;

	public static string SceneName;
	// Use this for initialization
	void Start ()
	{
		if (string.IsNullOrEmpty (SceneName)) {
			SceneManager.LoadSceneAsync (m_sceneName);
		} else {
			SceneManager.LoadSceneAsync (SceneName);
		}
	}
}
