// Stand-in for the Spine runtime (spine-csharp): AnimationState and TrackEntry, the tracks of playing and queued animations with their callbacks.
using System.Collections.Generic;

namespace Spine
{
	public class TrackEntry
	{
		internal Animation animation;
		internal bool loop;
		// Seconds after the previous entry started at which this queued entry takes over.
		internal float delay;
		internal float time;
		// Time of the last apply; below zero before the first one.
		internal float lastTime = -1;
		internal bool completed;
		internal TrackEntry next;

		public Animation Animation
		{
			get { return animation; }
		}

		/// <summary>The animation's duration: where a non-looping entry completes.</summary>
		public float EndTime
		{
			get { return animation.duration; }
		}
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		public event CompleteDelegate Complete;
		public event EventDelegate Event;

		public float TimeScale = 1;

		// The SkeletonAnimation this state was made for (see SkeletonAnimation.state).
		internal object owner;

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly ExposedList<Event> events = new ExposedList<Event>();

		// Animations come from the skeleton data; without it each named animation is empty and
		// lasts a nominal 1 second (as missing art gets a blank placeholder): a non-looping one
		// completes and is removed after 1 s, a looping one completes once a lap.
		Animation FindAnimation(string animationName)
		{
			return new Animation(animationName, new List<CurveTimeline>(), 1);
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry();
			entry.animation = FindAnimation(animationName);
			entry.loop = loop;
			SetCurrent(trackIndex, entry);
			return entry;
		}

		/// <param name="delay">Seconds after the previous queued entry starts; 0 or less counts from its end.</param>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry();
			entry.animation = FindAnimation(animationName);
			entry.loop = loop;

			TrackEntry last = trackIndex < tracks.Count ? tracks[trackIndex] : null;
			if (last == null)
			{
				// Nothing playing on the track: the entry starts now.
				SetCurrent(trackIndex, entry);
				return entry;
			}
			while (last.next != null)
			{
				last = last.next;
			}
			if (delay <= 0)
				delay += last.EndTime;
			entry.delay = delay;
			last.next = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				ClearTrack(i);
			}
			tracks.Clear();
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex >= tracks.Count)
				return;
			TrackEntry current = tracks[trackIndex];
			if (current == null)
				return;
			tracks[trackIndex] = null;
			if (End != null)
				End(this, trackIndex);
		}

		void SetCurrent(int index, TrackEntry entry)
		{
			while (index >= tracks.Count)
			{
				tracks.Add(null);
			}
			TrackEntry current = tracks[index];
			tracks[index] = entry;
			if (current != null && End != null)
				End(this, index);
			if (Start != null)
				Start(this, index);
		}

		/// <summary>Advances every track by delta seconds (times TimeScale).</summary>
		public void Update(float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current != null)
					current.time += delta;
			}
		}

		/// <summary>
		/// Poses the skeleton with each track's animation, fires the keyed events and Complete, then
		/// moves each track on: a queued entry whose delay has passed takes over, and a finished
		/// non-looping entry with nothing queued is removed (End).
		/// </summary>
		public void Apply(Skeleton skeleton)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null)
					continue;

				events.Clear();
				current.animation.Apply(skeleton, current.lastTime, current.time, current.loop, events);
				for (int n = 0; n < events.Count; n++)
				{
					if (Event != null)
						Event(this, i, events.Items[n]);
				}

				float endTime = current.EndTime;
				if (current.loop)
				{
					// Once per lap; a looping animation of no length has no laps and never completes.
					if (endTime > 0 && current.lastTime >= 0)
					{
						int laps = (int)(current.time / endTime);
						if (laps > (int)(current.lastTime / endTime) && Complete != null)
							Complete(this, i, laps);
					}
				}
				else if (!current.completed && current.time >= endTime)
				{
					current.completed = true;
					if (Complete != null)
						Complete(this, i, 1);
				}
				current.lastTime = current.time;

				// A handler may have replaced or cleared the track.
				if (i >= tracks.Count || tracks[i] != current)
					continue;

				TrackEntry next = current.next;
				if (next != null)
				{
					if (current.time >= next.delay)
					{
						next.time = current.time - next.delay;
						SetCurrent(i, next);
					}
				}
				else if (current.completed)
				{
					ClearTrack(i);
				}
			}
		}
	}
}
