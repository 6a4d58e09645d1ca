/*
 * Builds a Catmull-Rom spline whose control points are Transforms, and reads their positions each
 * time the curve is sampled. The range of t from 0 to 1 is divided into pts.Length - 3 sections,
 * and each section curves between the middle two of four consecutive points. The curve therefore
 * runs from pts[1] to pts[Length - 2]. Velocity is the derivative with respect to the
 * section-local u, not t.
 */
using UnityEngine;

[System.Serializable]
public class CRSpline
{
    public Transform[] pts;
    /// <summary>
    /// Each point becomes a new GameObject in the scene, positioned at the given vector.
    /// </summary>
    public CRSpline(params Vector3[] pts)
    {
        this.pts = new Transform[pts.Length];
        for (int i = 0; i < pts.Length; i++)
        {
            this.pts[i] = new GameObject().transform;
            this.pts[i].position = pts[i];
        }
    }

    public Vector3 Interp(float t)
    {
        int numSections = pts.Length - 3;
        // This needs at least four points and t between 0 and 1; otherwise currPt is negative. Min
        // keeps t = 1 on the last section: with 6 points there are 3 sections, t = 0.5 gives
        // section 1 with u = 0.5, and t = 1 gives section 2 with u = 1.
        int currPt = Mathf.Min(Mathf.FloorToInt(t * (float)numSections), numSections - 1);
        float u = t * (float)numSections - (float)currPt;

        Vector3 a = pts[currPt].position;
        Vector3 b = pts[currPt + 1].position;
        Vector3 c = pts[currPt + 2].position;
        Vector3 d = pts[currPt + 3].position;

        return .5f * (
            (-a + 3f * b - 3f * c + d) * (u * u * u) +
            (2f * a - 5f * b + 4f * c - d) * (u * u) +
            (-a + c) * u +
            2f * b);
    }

    public Vector3 Velocity(float t)
    {
        int numSections = pts.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t * (float)numSections), numSections - 1);
        float u = t * (float)numSections - (float)currPt;

        Vector3 a = pts[currPt].position;
        Vector3 b = pts[currPt + 1].position;
        Vector3 c = pts[currPt + 2].position;
        Vector3 d = pts[currPt + 3].position;

        // This is the u-derivative of the cubic in Interp; multiply it by numSections to get the
        // rate with respect to t.
        return 1.5f * (-a + 3f * b - 3f * c + d) * (u * u)
            + (2f * a - 5f * b + 4f * c - d) * u + .5f * c - .5f * a;
    }

    public void GizmoDraw(float t)
    {
        Gizmos.color = Color.white;

        Vector3 prev = Interp(0);
        // The curve is approximated by 100 straight segments from t = 0 to t = 1.
        for (int i = 1; i <= 100; i++)
        {
            float u = i / (float)100;
            Vector3 curr = Interp(u);
            Gizmos.DrawLine(curr, prev);
            prev = curr;
        }

        Gizmos.color = Color.blue;
        Vector3 curr2 = Interp(t);
        Gizmos.DrawLine(curr2, curr2 + Velocity(t));
    }
}
