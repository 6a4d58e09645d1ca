// Stand-in for the Spine runtime (spine-csharp): CurveTimeline, a keyed timeline whose key-to-key steps are eased by a curve.
namespace Spine
{
	public class CurveTimeline
	{
		public CurveTimeline(int frameCount)
		{
		}

		/// <param name="lastTime">Time of the previous apply, for events between the two times.</param>
		/// <param name="alpha">0 keeps the current pose, 1 sets the keyed pose.</param>
		public virtual void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha)
		{
		}

		/// <summary>With no skeleton data no curve is loaded, so each key-to-key step stays linear.</summary>
		public float GetCurvePercent(int frameIndex, float percent)
		{
			return percent;
		}
	}
}
