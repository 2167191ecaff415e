using System;
using UnityEngine;

public static class RectHelper
{
    /// <summary>
    /// True when the two overlap with area; rectangles that only touch do not intersect.
    /// </summary>
    public static bool Intersect(Rect r1, Rect r2)
    {
        return r1.xMin < r2.xMax && r2.xMin < r1.xMax && r1.yMin < r2.yMax && r2.yMin < r1.yMax;
    }

    /// <summary>
    /// The smallest rectangle that holds both.
    /// </summary>
    public static Rect JoinRects(Rect r1, Rect r2)
    {
        Rect rect = new Rect(r1);
        rect.xMin = Math.Min(r1.xMin, r2.xMin);
        rect.xMax = Math.Max(r1.xMax, r2.xMax);
        rect.yMin = Math.Min(r1.yMin, r2.yMin);
        rect.yMax = Math.Max(r1.yMax, r2.yMax);
        return rect;
    }

    public static float GetArea(Rect rect)
    {
        return (rect.xMax - rect.xMin) * (rect.yMax - rect.yMin);
    }

    /// <summary>
    /// True when rect lies inside area, its edges included.
    /// </summary>
    public static bool Contains(Rect area, Rect rect)
    {
        return area.xMin <= rect.xMin && rect.xMax <= area.xMax && area.yMin <= rect.yMin && rect.yMax <= area.yMax;
    }
}
