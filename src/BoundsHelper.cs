/*
 * Extension and helper methods for UnityEngine.Bounds. They build a box from two opposite corners,
 * flatten a box to a 2D Rect, empty a box, and scale its size while the centre stays where it is.
 */
using UnityEngine;

public static class BoundsHelper
{
    public static UnityEngine.Rect ToRect2D(this UnityEngine.Bounds b)
    {
        // Only x and y are kept; z is dropped.
        return new UnityEngine.Rect(b.min.x, b.min.y, b.size.x, b.size.y);
    }

    public static UnityEngine.Bounds Create(UnityEngine.Vector3 p1, UnityEngine.Vector3 p2)
    {
        UnityEngine.Vector3 diagonal = p2 - p1;
        // The corners may come in any order. For p1=(2,0,0) and p2=(0,4,0), the diagonal is
        // (-2,4,0), the centre is (1,2,0) and, after Abs, the size is (2,4,0).
        UnityEngine.Vector3 center = p1 + diagonal * 0.5f;
        UnityEngine.Vector3 size = new UnityEngine.Vector3(UnityEngine.Mathf.Abs(diagonal.x), UnityEngine.Mathf.Abs(diagonal.y), UnityEngine.Mathf.Abs(diagonal.z));
        return new UnityEngine.Bounds(center, size);
    }

    /// <summary>
    /// Bounds is a struct, so it is taken by reference for the caller's own bounds to change.
    /// </summary>
    public static void ResetMinMax(this ref UnityEngine.Bounds b)
    {
        b.SetMinMax(new UnityEngine.Vector3(float.MaxValue, float.MaxValue, float.MaxValue), new UnityEngine.Vector3(float.MinValue, float.MinValue, float.MinValue));
    }

    public static void Scale(ref UnityEngine.Bounds b, float value)
    {
        // Expand adds its argument to the size, so adding size*(value-1) gives size*value. For
        // example, size 2 with value 3 grows by 4 to 6.
        b.Expand(b.size * (value - 1f));
    }

    public static void Scale(ref UnityEngine.Bounds b, UnityEngine.Vector3 scale)
    {
        UnityEngine.Vector3 growth = b.size;
        growth.x = growth.x * (scale.x - 1f);
        growth.y = growth.y * (scale.y - 1f);
        growth.z = growth.z * (scale.z - 1f);
        b.Expand(growth);
    }
}
