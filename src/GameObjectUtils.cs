using UnityEngine;

public static class GameObjectUtils
{
    /// <summary>
    /// Clones the prefab as a child of parent. resetTransform puts it at the parent's origin with no
    /// rotation and unit scale; setLayerRecursive gives it and all its children the parent's layer.
    /// </summary>
    public static T AddChild<T>(GameObject parent, T prefab, bool resetTransform, bool setLayerRecursive) where T : Component
    {
        T child = Object.Instantiate<T>(prefab);
        Transform transform = child.transform;
        transform.parent = parent.transform;
        if (resetTransform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
        if (setLayerRecursive)
        {
            GameObjectUtils.SetLayerRecursive(transform, parent.layer);
        }
        return child;
    }

    private static void SetLayerRecursive(Transform transform, int layer)
    {
        transform.gameObject.layer = layer;
        foreach (Transform child in transform.children)
        {
            GameObjectUtils.SetLayerRecursive(child, layer);
        }
    }
}
