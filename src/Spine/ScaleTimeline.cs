/*
 * Applies per-bone scale keyframes, stored as triples of time, x and y, using the frame layout
 * inherited from TranslateTimeline. Keyed values are multiplied by the bone's setup scale, and the
 * bone moves toward that target by the fraction alpha.
 */
namespace Spine {
	public class ScaleTimeline : TranslateTimeline {
		public ScaleTimeline (int frameCount)
			: base(frameCount) {
		}

		public override void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
            if (time < frames[0]) return; // Time is before first frame. 
			
			Bone bone = skeleton.bones.Items[boneIndex];

			// frames.Length - 3 is the time of the last triple, and its x and y follow it.
			if (time >= frames[frames.Length - 3]) { // Time is after last frame.
				bone.scaleX += (bone.data.scaleX * frames[frames.Length - 2] - bone.scaleX) * alpha;
				bone.scaleY += (bone.data.scaleY * frames[frames.Length - 1] - bone.scaleY) * alpha;
				return;
			}

			// Interpolate between frames.
			int frameIndex = Animation.binarySearch(frames, time, 3);
			float prevFrameX = frames[frameIndex - 2];
			float prevFrameY = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			// percent runs from 0 at the previous frame's time to 1 at this frame's time; e.g.
			// previous time 1, this time 2 and time 1.25 give 1 - (-0.75)/(-1) = 0.25.
			float percent = 1 - (time - frameTime) / (frames[frameIndex - 3] - frameTime);
			percent = GetCurvePercent(frameIndex / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			bone.scaleX += (bone.data.scaleX * (prevFrameX + (frames[frameIndex + 1] - prevFrameX) * percent) - bone.scaleX) * alpha;
			bone.scaleY += (bone.data.scaleY * (prevFrameY + (frames[frameIndex + 2] - prevFrameY) * percent) - bone.scaleY) * alpha;
		}
	}
}
