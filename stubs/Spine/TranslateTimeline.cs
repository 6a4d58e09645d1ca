// Stand-in for the Spine runtime (spine-csharp): TranslateTimeline, keys of a bone's x/y offset from its setup position.
namespace Spine
{
	public class TranslateTimeline : CurveTimeline
	{
		// Three floats per key: time, x, y.
		internal float[] frames;
		internal int boneIndex;

		public TranslateTimeline(int frameCount)
			: base(frameCount)
		{
			frames = new float[frameCount * 3];
		}

		public override void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha)
		{
			float[] frames = this.frames;
			if (frames.Length == 0 || time < frames[0])
				return;

			Bone bone = skeleton.bones.Items[boneIndex];
			float x, y;
			if (time >= frames[frames.Length - 3])
			{
				// After the last key its values hold.
				x = frames[frames.Length - 2];
				y = frames[frames.Length - 1];
			}
			else
			{
				int frameIndex = Animation.binarySearch(frames, time, 3);
				float prevX = frames[frameIndex - 2];
				float prevY = frames[frameIndex - 1];
				float prevTime = frames[frameIndex - 3];
				float frameTime = frames[frameIndex];
				float percent = (time - prevTime) / (frameTime - prevTime);
				percent = GetCurvePercent(frameIndex / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));
				x = prevX + (frames[frameIndex + 1] - prevX) * percent;
				y = prevY + (frames[frameIndex + 2] - prevY) * percent;
			}
			// The keyed offset is added to the setup position; alpha blends from the current pose.
			bone.x += (bone.data.x + x - bone.x) * alpha;
			bone.y += (bone.data.y + y - bone.y) * alpha;
		}
	}
}
