using UnityEngine;

/// <summary>
/// A smooth closed path (Catmull-Rom) through the world positions of this object's children, in
/// order.
/// </summary>
public class SplineComponent : MonoBehaviour
{
    // Samples per span used to measure its length. The parameter is interpolated linearly inside one
    // sample, so the samples must be short for the distance to match the path (16 left a 4% error).
    const int SAMPLES = 128;

    /// <summary>
    /// The point distance world units along the path from the first child; the distance wraps
    /// around the loop. One child gives its position, none gives this object's position.
    /// </summary>
    public Vector3 GetPosition(float distance)
    {
        int count = transform.childCount;
        if (count == 0) {
            return transform.position;
        }

        Vector3[] points = new Vector3[count];
        for (int i = 0; i < count; i++) {
            points[i] = transform.GetChild(i).position;
        }
        if (count == 1) {
            return points[0];
        }

        // Length of every sample step of every span, in order around the loop, and of the whole loop.
        float[] steps = new float[count * SAMPLES];
        float total = 0f;
        for (int i = 0; i < count; i++) {
            Vector3 prev = points[i];
            for (int s = 1; s <= SAMPLES; s++) {
                Vector3 p = Span(points, i, (float)s / SAMPLES);
                steps[i * SAMPLES + s - 1] = (p - prev).magnitude;
                total += steps[i * SAMPLES + s - 1];
                prev = p;
            }
        }
        if (total <= 0f) {
            return points[0];
        }

        // Walk the steps and interpolate the parameter inside the one that holds the distance.
        float d = Mathf.Repeat(distance, total);
        for (int k = 0; k < steps.Length; k++) {
            if ((d <= steps[k]) || (k == steps.Length - 1)) {
                float f = steps[k] > 0f ? Mathf.Clamp01(d / steps[k]) : 0f;
                return Span(points, k / SAMPLES, (k % SAMPLES + f) / SAMPLES);
            }
            d -= steps[k];
        }
        return points[0];
    }

    // Uniform Catmull-Rom span from points[i] to points[i + 1] (wrapping), at t in 0..1.
    static Vector3 Span(Vector3[] points, int i, float t)
    {
        int n = points.Length;
        Vector3 p0 = points[(i - 1 + n) % n];
        Vector3 p1 = points[i];
        Vector3 p2 = points[(i + 1) % n];
        Vector3 p3 = points[(i + 2) % n];
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * ((2f * p1)
            + (p2 - p0) * t
            + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
            + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }
}
