// Stand-in for the Spine runtime (spine-csharp): CurveTimeline, a keyed timeline whose key-to-key steps are eased by a curve.
using System;

namespace Spine
{
	public class CurveTimeline
	{
		internal const float LINEAR = 0, STEPPED = 1, BEZIER = 2;
		const int CURVE_SIZE = 5;

		// Five floats per key-to-key segment: curve type, then the two inner control points
		// (cx1, cy1, cx2, cy2) of a Bezier easing from (0,0) to (1,1). All zero means linear.
		internal float[] curves;

		public CurveTimeline(int frameCount)
		{
			curves = new float[Math.Max(0, frameCount - 1) * CURVE_SIZE];
		}

		/// <param name="lastTime">Time of the previous apply, for events between the two times.</param>
		/// <param name="alpha">0 keeps the current pose, 1 sets the keyed pose.</param>
		public virtual void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha)
		{
		}

		/// <summary>Eases the linear percent (0..1) between key frameIndex and the next one.</summary>
		public float GetCurvePercent(int frameIndex, float percent)
		{
			int i = frameIndex * CURVE_SIZE;
			if (i < 0 || i >= curves.Length)
				return percent;

			float type = curves[i];
			if (type == STEPPED)
				return 0;
			if (type != BEZIER)
				return percent;

			float cx1 = curves[i + 1], cy1 = curves[i + 2], cx2 = curves[i + 3], cy2 = curves[i + 4];
			// x(t) rises from 0 to 1 for control x in 0..1, so t for x = percent is found by halving.
			float low = 0, high = 1, t = percent;
			for (int n = 0; n < 24; n++)
			{
				t = (low + high) * 0.5f;
				if (Bezier(t, cx1, cx2) < percent)
					low = t;
				else
					high = t;
			}
			return Bezier(t, cy1, cy2);
		}

		// One coordinate of the cubic Bezier with end values 0 and 1 and inner values c1, c2.
		static float Bezier(float t, float c1, float c2)
		{
			float u = 1 - t;
			return 3 * u * u * t * c1 + 3 * u * t * t * c2 + t * t * t;
		}
	}
}
