/*
 * Shows input for testing: the names of the last four keys or buttons pressed, plus the live
 * Android stick axes. It also logs each of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class KeyTest : MonoBehaviour {

    public class MyEvent : UnityEvent<int> {
    }

    public Text m_label;
    public Text m_label2;
    public Button m_button;

    public UnityAction m_unityaction;
    public MyEvent m_unityEvent;

    private List<string> m_listKey = new List<string>();

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if (Input.anyKeyDown) {
            // Checks every KeyCode value, but only on frames where some key went down, so one
            // press can add several names.
            foreach (var kc in System.Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown((KeyCode)kc)) {
                    AddKey(kc.ToString());
                }
            }
        }

        // Cleared every frame, so the axis text shows only the current values. The Y text is
        // appended right after the X text.
        m_label2.text = string.Empty;
        if (Input.GetAxis("Horizontal_Android") != 0) {
            Debug.Log(Input.GetAxis("Horizontal_Android"));
            m_label2.text = "X : " + Input.GetAxis("Horizontal_Android");
        }
        if (Input.GetAxis("Vertical_Android") != 0) {
            Debug.Log(Input.GetAxis("Vertical_Android"));
            m_label2.text += "Y : " + Input.GetAxis("Vertical_Android");
        }

        if (Input.GetButtonDown("Horizontal")) {
            AddKey("Horizontal");
        }
        if (Input.GetButtonDown("Vertical")) {
            AddKey("Vertical");
        }
    }

    void AddKey(string key) {
        m_listKey.Add(key);
        // Keeps at most four entries by dropping the oldest, so the label always shows the newest
        // four, one per line.
        if (m_listKey.Count > 4) {
            m_listKey.RemoveAt(0);
        }
        Debug.Log(key);
        m_label.text = string.Join("\n", m_listKey.ToArray());
    }

    public void Test(string v1, string v2) {
    }
}
