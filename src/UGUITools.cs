/*
 * Puts a Transform back to zero local position, identity rotation and unit scale. For a
 * RectTransform, only the anchored position is reset.
 */
using UnityEngine;

public static class UGUITools
{
    //重置位置、旋转、缩放
    public static void ResetTransform(Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    //重置UI锚点位置
    public static void ResetRectTransform(RectTransform rectTransform)
    {
        rectTransform.anchoredPosition = Vector2.zero;
    }
}
