/*
 * Converts between radians and degrees; for example, π radians gives 180 degrees.
 */
using UnityEngine;

public static class MathUtil
{
    public static float RadToDeg(float rad)
    {
        return (180.0f * rad) / Mathf.PI;
    }

    public static float DegToRad(float deg)
    {
        return (deg * Mathf.PI) / 180.0f;
    }

}
