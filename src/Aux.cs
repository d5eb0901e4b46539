using UnityEngine;

/// <summary>
/// Small math helpers.
/// </summary>
public static class Aux
{
    /// <summary>
    /// A random point in the flat disc of the given radius around zero (y is 0).
    /// </summary>
    public static Vector3 RndXZCircle(float radius)
    {
        // The square root spreads the points evenly over the disc instead of crowding the centre.
        float angle = Random.Range(0f, 2f * Mathf.PI);
        float distance = Mathf.Sqrt(Random.value) * radius;
        return new Vector3(Mathf.Cos(angle) * distance, 0, Mathf.Sin(angle) * distance);
    }

    public static bool Approximately(float a, float b, float epsilon)
    {
        return Mathf.Abs(a - b) < epsilon;
    }
}
