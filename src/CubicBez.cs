/*
 * Models a cubic Bézier curve from st to en, shaped by ctrl1 and ctrl2. Interp uses the Bernstein
 * form and Velocity is its derivative in t. GizmoDraw draws the control handles in red, a
 * 20-segment approximation in white and the tangent at t in blue.
 */
using UnityEngine;

[System.Serializable]
public class CubicBez
{
    public Vector3 st;
    public Vector3 en;
    public Vector3 ctrl1;
    public Vector3 ctrl2;

    public CubicBez(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2)
    {
        this.st = st;
        this.en = en;
        this.ctrl1 = ctrl1;
        this.ctrl2 = ctrl2;
    }

    public Vector3 Interp(float t)
    {
        float u = 1f - t;

        // This returns st at t = 0 and en at t = 1; the curve generally passes near the control
        // points but not through them.
        return u * u * u * st + 3f * u * u * t * ctrl1 + 3f * u * t * t * ctrl2 + t * t * t * en;
    }

    public Vector3 Velocity(float t)
    {
        // This is the expanded form of 3(1-t)²(ctrl1-st) + 6t(1-t)(ctrl2-ctrl1) + 3t²(en-ctrl2),
        // so at t = 0 it equals 3(ctrl1 - st).
        return (-3f * st + 9f * ctrl1 - 9f * ctrl2 + 3f * en) * t * t
               + (6f * st - 12f * ctrl1 + 6f * ctrl2) * t
               - 3f * st + 3f * ctrl1;
    }

    public void GizmoDraw(float t)
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl1);
        Gizmos.DrawLine(ctrl2, en);

        Gizmos.color = Color.white;
        Vector3 prev = st;
        for (int i = 1; i <= 20; i++)
        {
            float u = i / (float)20;
            Vector3 curr = Interp(u);
            Gizmos.DrawLine(curr, prev);
            prev = curr;
        }

        Gizmos.color = Color.blue;
        Vector3 curr2 = Interp(t);
        Gizmos.DrawLine(curr2, curr2 + Velocity(t));
    }
}
