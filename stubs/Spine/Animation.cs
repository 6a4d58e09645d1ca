// Stand-in for the Spine runtime (spine-csharp): Animation, a named set of timelines with a duration.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		internal string name;
		internal float duration;
		internal List<CurveTimeline> timelines;

		internal Animation(string name, List<CurveTimeline> timelines, float duration)
		{
			this.name = name;
			this.timelines = timelines;
			this.duration = duration;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>Poses the skeleton at time; a looping animation wraps time into its duration.</summary>
		internal void Apply(Skeleton skeleton, float lastTime, float time, bool loop, ExposedList<Event> events)
		{
			if (loop && duration > 0)
			{
				time %= duration;
				if (lastTime > 0)
					lastTime %= duration;
			}
			for (int i = 0; i < timelines.Count; i++)
			{
				timelines[i].Apply(skeleton, lastTime, time, events, 1);
			}
		}

		/// <summary>
		/// Keys are stored step floats apart with the key time first. Returns the array index of the
		/// first key whose time is after target (never the first key). For keys at 0, 1, 2 and step
		/// 2, a target of 1.5 gives 4.
		/// </summary>
		public static int binarySearch(float[] values, float target, int step)
		{
			int low = 1;
			int high = values.Length / step - 1;
			if (high < low)
				return step;
			while (low < high)
			{
				int mid = (low + high) >> 1;
				if (values[mid * step] > target)
					high = mid;
				else
					low = mid + 1;
			}
			return low * step;
		}
	}
}
