/*
 * For the Teach plane, Start finds the child whose name SaveObject stored in PlayerPrefs (default
 * "1") and passes it to KeyGroup.ChangeFocus; the Normal plane deletes that key instead.
 */
using UnityEngine;

public class ChangeDefaultFocus : MonoBehaviour {

    public PlaneType planeType;
    private GameObject teachFocus;

    void Start() {
        if (planeType == PlaneType.Normal) {
            // Deleting the key makes the next Teach plane fall back to child "1".
            PlayerPrefs.DeleteKey("PlaneType.Teach");
            return;
        } else if (planeType == PlaneType.Teach) {
            string teachKey = PlayerPrefs.GetString("PlaneType.Teach", "1");
            teachFocus = transform.Find(teachKey).gameObject;
        }

        GetComponent<KeyGroup>().ChangeFocus(teachFocus);
    }

    public void SaveObject(GameObject focusObject) {
        if (planeType == PlaneType.Teach) {
            PlayerPrefs.SetString("PlaneType.Teach", focusObject.name);
            PlayerPrefs.Save();
        }
    }
}
