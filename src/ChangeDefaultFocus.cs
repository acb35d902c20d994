/*
 * Restores and saves keyboard focus in a KeyGroup. In Teach mode, Start focuses the child named by
 * the stored key, with "1" as the default, and SaveObject stores the focused object's name. In
 * Normal mode the stored key is deleted and focus is left alone.
 */
using UnityEngine;

public class ChangeDefaultFocus : MonoBehaviour {

    public PlaneType planeType;
    private GameObject gameObject;

    void Start() {
        if (planeType == PlaneType.Normal) {
            // The early return means Normal mode never calls ChangeFocus.
            PlayerPrefs.DeleteKey("PlaneType.Teach");
            return;
        } else if (planeType == PlaneType.Teach) {
            string Teachkey = PlayerPrefs.GetString("PlaneType.Teach", "1");
            gameObject = transform.Find(Teachkey).gameObject;
        }

        GetComponent<KeyGroup>().ChangeFocus(gameObject);
    }

    public void SaveObject(GameObject gameObject) {
        if (planeType == PlaneType.Teach) {
            string name = gameObject.name;
            PlayerPrefs.SetString("PlaneType.Teach", name);
            PlayerPrefs.Save();
        }
    }
}
