/*
 * Creates or instantiates GameObjects and attaches them under a parent. Every AddChild overload
 * ends in SetObjectChild, which resets the local transform and copies the parent's layer down the
 * new object's hierarchy.
 */
using UnityEngine;
using System;

public static class Utility{

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        SetObjectChild(parent, go);
        return go;
    }

    public static GameObject AddChild(GameObject parent, string path)
    {
        GameObject go = Resources.Load<GameObject>(path);
        return AddChild(parent, go);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        SetObjectChild(parent, go);
        return go;
    }

    public static void SetObjectChild(GameObject parent, GameObject go)
    {
        go.transform.SetParent(parent.transform);
        // Resetting after SetParent places the child exactly at the parent's origin with the
        // parent's orientation and scale.
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;

        // Children do not inherit a layer, so each object found under go is set to the parent's
        // layer explicitly.
        var components = go.GetComponentsInChildren<Transform>();
        for (int i = 0; i < components.Length; i++) {
            components[i].gameObject.layer = parent.layer;
        }
    }

}
