/*
 * Only holds Inspector references for the current-time and best-time display; it has no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class CongratulationUIPanel : MonoBehaviour {

    public GameObject nowTime;
    public GameObject bestTime;
    public Text m_youTime;
    public Text m_bestTime;
}
