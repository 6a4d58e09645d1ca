/*
 * Draws the assigned spline as scene-view gizmos, with its tangent marker at t = 0.
 */
using UnityEngine;

public class BezierT : MonoBehaviour
{
    public int Index;
    public CRSpline splines;

    void OnDrawGizmos()
    {
        splines.GizmoDraw(0f);
    }
}
