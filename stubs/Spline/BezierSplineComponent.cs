// Stand-in for the spline plug-in: BezierSplineComponent and its BezierSpline, a smooth curve of cubic Bezier segments through the points m_points.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BezierSpline : BaseSpline
{
	[Serializable]
	public class ControlPoint
	{
		public Vector3 m_point;
	}

	// Set in the inspector of the spline's object; the curve passes through each point in order.
	public List<ControlPoint> m_points = new List<ControlPoint>();

	// The component this spline belongs to (see BezierSplineComponent.Spline).
	[NonSerialized]
	internal object owner;

	// Samples per segment for measuring length.
	const int Steps = 16;

	// Per segment: start point, its two handles, end point.
	Vector3[] m_segments = new Vector3[0];
	// Length walked at each sample: Steps + 1 values per segment, running from the curve's start.
	float[] m_distances = new float[0];
	float m_length;
	bool m_built;

	public override float Length
	{
		get
		{
			if (!m_built)
				Build();
			return m_length;
		}
	}

	/// <summary>
	/// Joins each pair of neighbouring points with a cubic Bezier whose handles follow the
	/// neighbours on either side (tangent (next - previous) / 2, handles a third of it), so the
	/// curve goes through every point without corners. Then measures it.
	/// </summary>
	public override void Build()
	{
		m_built = true;
		int count = m_points.Count;
		int segments = Math.Max(0, count - 1);
		m_segments = new Vector3[segments * 4];
		m_distances = new float[segments * (Steps + 1)];
		m_length = 0f;

		for (int i = 0; i < segments; i++)
		{
			Vector3 p0 = m_points[i].m_point;
			Vector3 p1 = m_points[i + 1].m_point;
			Vector3 before = m_points[i > 0 ? i - 1 : i].m_point;
			Vector3 after = m_points[i + 2 < count ? i + 2 : i + 1].m_point;
			Vector3 tangent0 = (p1 - before) * (i > 0 ? 0.5f : 1f);
			Vector3 tangent1 = (after - p0) * (i + 2 < count ? 0.5f : 1f);

			m_segments[i * 4] = p0;
			m_segments[i * 4 + 1] = p0 + tangent0 / 3f;
			m_segments[i * 4 + 2] = p1 - tangent1 / 3f;
			m_segments[i * 4 + 3] = p1;

			Vector3 previous = p0;
			m_distances[i * (Steps + 1)] = m_length;
			for (int s = 1; s <= Steps; s++)
			{
				Vector3 point = Evaluate(i, (float)s / Steps);
				m_length += Vector3.Distance(previous, point);
				m_distances[i * (Steps + 1) + s] = m_length;
				previous = point;
			}
		}
	}

	protected override Vector3 PointAtDistance(float distance)
	{
		if (!m_built)
			Build();
		if (m_points.Count == 0)
			return Vector3.zero;
		int segments = m_segments.Length / 4;
		if (segments == 0)
			return m_points[0].m_point;

		// The first sample at or past distance; segments of no length are passed over.
		for (int i = 0; i < segments; i++)
		{
			int first = i * (Steps + 1);
			if (distance > m_distances[first + Steps] && i < segments - 1)
				continue;
			for (int s = 1; s <= Steps; s++)
			{
				float d0 = m_distances[first + s - 1];
				float d1 = m_distances[first + s];
				if (distance <= d1 || s == Steps)
				{
					float part = d1 > d0 ? Mathf.Clamp01((distance - d0) / (d1 - d0)) : 1f;
					return Evaluate(i, (s - 1 + part) / Steps);
				}
			}
		}
		return m_segments[m_segments.Length - 1];
	}

	// The cubic Bezier of segment i at t (0..1).
	Vector3 Evaluate(int segment, float t)
	{
		Vector3 a = m_segments[segment * 4];
		Vector3 b = m_segments[segment * 4 + 1];
		Vector3 c = m_segments[segment * 4 + 2];
		Vector3 d = m_segments[segment * 4 + 3];
		float u = 1f - t;
		return a * (u * u * u) + b * (3f * u * u * t) + c * (3f * u * t * t) + d * (t * t * t);
	}

	// A copy with its own points, for a copied component.
	internal BezierSpline Copy()
	{
		BezierSpline copy = new BezierSpline();
		for (int i = 0; i < m_points.Count; i++)
		{
			ControlPoint point = new ControlPoint();
			point.m_point = m_points[i].m_point;
			copy.m_points.Add(point);
		}
		return copy;
	}
}

public class BezierSplineComponent : MonoBehaviour
{
	[SerializeField]
	BezierSpline m_spline = new BezierSpline();

	public BezierSpline Spline
	{
		get
		{
			if (m_spline == null)
				m_spline = new BezierSpline();
			// Instantiate copies fields, so a copy would share the original's spline; Unity gives
			// the copy its own points, and so does this.
			if (m_spline.owner == null)
				m_spline.owner = this;
			else if (m_spline.owner != (object)this)
			{
				m_spline = m_spline.Copy();
				m_spline.owner = this;
			}
			return m_spline;
		}
	}
}
