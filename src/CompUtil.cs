/*
 * Creates an empty named GameObject, parents it if a parent is given, and then resets its local
 * position, rotation and scale so it sits at the parent's origin.
 */
using UnityEngine;

//组件的实例化
public static class CompUtil
{
    public static Transform Create(Transform _transform, string name)
    {
        GameObject go = new GameObject(name);
        Transform tf = go.transform;

        if (_transform != null)
        {
            tf.SetParent(_transform);
        }
        tf.localPosition = Vector3.zero;
        tf.localScale = new Vector3(1, 1, 1);
        tf.localRotation = Quaternion.identity;

        go.name = name;
        return tf;
    }
}
