/*
 * Shortcuts on Unity's own types: show or hide a GameObject, and put a Transform back to its
 * local origin with no rotation and unit scale.
 */
using UnityEngine;

public static class UnityExtensions
{
    public static void Enable(this GameObject go)
    {
        go.SetActive(true);
    }

    public static void Disable(this GameObject go)
    {
        go.SetActive(false);
    }

    public static void Reset(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
