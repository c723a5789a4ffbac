using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Bezier curve through its control points (first and last are the ends): four points make
/// the usual cubic curve.
/// </summary>
public class Bezier
{
    private List<Vector3> points;

    public Bezier(List<Vector3> points)
    {
        this.points = points;
    }

    /// <summary>
    /// The point at t (0 is the first control point, 1 the last), by repeated interpolation
    /// between neighbouring points.
    /// </summary>
    public Vector3 GetPoint(float t)
    {
        t = Mathf.Clamp01(t);
        Vector3[] p = points.ToArray();
        for (int n = p.Length - 1; n > 0; n--)
        {
            for (int i = 0; i < n; i++)
            {
                p[i] = p[i] + (p[i + 1] - p[i]) * t;
            }
        }
        return p[0];
    }
}
