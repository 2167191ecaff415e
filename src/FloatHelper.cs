/*
 * Approximate equality for colours and vectors. Each method compares its values in pairs with
 * Mathf.Approximately and fails on the first pair that differs.
 */
using UnityEngine;

public static class FloatHelper
{
    private const float EPSILON = 1E-09f;

    public static bool EqualColor(this Color c1, Color c2)
    {
        return FloatHelper.EqualFloats(new float[] { c1.r, c1.g, c1.b, c1.a, c2.r, c2.g, c2.b, c2.a });
    }

    private static bool EqualFloats(params float[] values)
    {
        // The array holds the first value set and then the second. For six values the pairs are
        // (0,3), (1,4) and (2,5); with an odd length the last value is left unchecked.
        int length = values.Length / 2;
        for (int i = 0; i < length; i++)
        {
            if (!Mathf.Approximately(values[i], values[i + length]))
            {
                return false;
            }
        }
        return true;
    }

    public static bool EqualVector3(this Vector3 v1, Vector3 v2)
    {
        return FloatHelper.EqualFloats(new float[] { v1.x, v1.y, v1.z, v2.x, v2.y, v2.z });
    }

    public static void RunTest()
    {
        Debug.Log("[FloatHelper] run test");
        float value = 0.4499f;
        float roundTripValue = value / 100f / 0.01f;
        Color color = new Color(0.51f, 0.51f, 0.51f, 0.51f);
        Color roundTripColor = color / 0.99f * 0.99f;
        roundTripColor *= 0.95f;
        Vector3 vector = new Vector3(0.99f, 0.99f, 0.99f);
        Vector3 scaledVector = vector * 1.000001f;
        scaledVector *= 0.95f;
        Debug.Log("[FloatHelper] test completed");
    }
}
