/*
 * Small Vector3 helpers that treat each axis alike: adding a value, clamping to 0..1, filling from
 * one float, and interpolating.
 */
using UnityEngine;

public static class MathUtils
{
    public static Vector3 Add(this Vector3 vector, float addition)
    {
        return new Vector3(vector.x + addition, vector.y + addition, vector.z + addition);
    }

    public static Vector3 Clamp01(this Vector3 vector)
    {
        return new Vector3(Mathf.Clamp01(vector.x), Mathf.Clamp01(vector.y), Mathf.Clamp01(vector.z));
    }

    public static Vector3 FromFloat(float param)
    {
        return new Vector3(param, param, param);
    }

    public static Vector3 Lerp(Vector3 from, Vector3 to, float coeff)
    {
        // Not clamped. From (0,0,0) to (2,4,6), coeff 0.5 gives (1,2,3), and coeff 2 goes past the
        // end to (4,8,12).
        return from + ((to - from) * coeff);
    }
}
