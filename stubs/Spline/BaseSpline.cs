// Stand-in for the spline plug-in: BaseSpline, a curve measured by its length, and SplineIterator, a walker along it by distance.
using UnityEngine;

public abstract class BaseSpline
{
	/// <summary>Length of the curve as of the last Build.</summary>
	public abstract float Length { get; }

	/// <summary>Recomputes the curve from its points; call after moving them.</summary>
	public abstract void Build();

	/// <summary>The point at distance (0..Length) along the curve, in the spline's own space.</summary>
	protected abstract Vector3 PointAtDistance(float distance);

	public SplineIterator GetIterator()
	{
		return new SplineIterator(this);
	}

	public class SplineIterator
	{
		readonly BaseSpline m_spline;
		Transform m_transform;
		float m_offset;

		public SplineIterator(BaseSpline spline)
		{
			m_spline = spline;
		}

		/// <summary>Positions are given in world space through this transform (the spline's object).</summary>
		public void SetTransform(Transform transform)
		{
			m_transform = transform;
		}

		/// <summary>Distance from the start of the curve, kept within 0..Length.</summary>
		public void SetOffset(float offset)
		{
			m_offset = Mathf.Clamp(offset, 0f, m_spline.Length);
		}

		public float GetOffset()
		{
			return m_offset;
		}

		/// <summary>Share of the curve walked: 0 at the start, 1 at the end (also for an empty curve).</summary>
		public float GetOffsetPercent()
		{
			float length = m_spline.Length;
			return length > 0f ? Mathf.Clamp01(m_offset / length) : 1f;
		}

		/// <summary>Walks distance further along the curve, stopping at its ends.</summary>
		public void Iterate(float distance)
		{
			SetOffset(m_offset + distance);
		}

		public Vector3 GetPosition()
		{
			Vector3 point = m_spline.PointAtDistance(Mathf.Clamp(m_offset, 0f, m_spline.Length));
			return m_transform != null ? m_transform.TransformPoint(point) : point;
		}
	}
}
