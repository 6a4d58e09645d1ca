/*
 * Models a quadratic Bézier curve from st to en, pulled toward ctrl. Interp and Velocity give the
 * position and its t-derivative. GizmoDraw draws the control polygon in red, a 20-segment
 * approximation in white and the tangent at t in blue.
 */
using UnityEngine;

[System.Serializable]
public class QuadBez
{
    public Vector3 st;
    public Vector3 en;
    public Vector3 ctrl;

    public QuadBez(Vector3 st, Vector3 en, Vector3 ctrl)
    {
        this.st = st;
        this.en = en;
        this.ctrl = ctrl;
    }

    public Vector3 Interp(float t)
    {
        // B(t)=(1-t)[(1-t)P0 + tP1]+t[(1-t)P1 +tP2]
        // B(t)=(1-t)^2P0 + 2t(1-t)P1 + t^2P2
        float u = 1f - t;
        // For st (0,0), ctrl (1,2) and en (2,0), t = 0.5 gives 0.25·st + 0.5·ctrl + 0.25·en =
        // (1,1).
        return u * u * st + 2f * u * t * ctrl + t * t * en;
    }

    public Vector3 Velocity(float t)
    {
        // B'(t)=2(1-t)(P1-P0)+2t(P2-P1)
        // B'(t)=(2P2-4P1+2P0)t + 2P1-2P0
        return (2f * st - 4f * ctrl + 2f * en) * t + 2f * ctrl - 2f * st;
    }

    public void GizmoDraw(float t)
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl);
        Gizmos.DrawLine(ctrl, en);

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
