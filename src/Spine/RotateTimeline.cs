namespace Spine {
 /// <summary>
 /// Frames are stored as pairs of time and angle. An angle is an offset from the bone's setup
 /// rotation.
 /// </summary>
 public class RotateTimeline : CurveTimeline {
  protected const int PREV_FRAME_TIME = -2;
  protected const int FRAME_VALUE = 1;
  
  internal int boneIndex = 0;
  internal float[] frames;
  
  /// <param name="frameCount">The maximum number of frames the animation will have.</param>
  public RotateTimeline (int frameCount): base (frameCount) {
   // Two floats per frame. For example, frameCount 4 gives 8 entries.
   frames = new float[frameCount << 1];
  }
  
  public int BoneIndex { 
   get { return boneIndex; } 
   set { boneIndex = value; }
  }

  public float[] Frames { 
   get { return frames; } 
   set { frames = value; } 
  }

  /// <param name="frameIndex">Between 0 and <see cref="frameCount"/>, inclusive.</param>
  /// <param name="time">The frame time in seconds.</param>
  public void SetFrame (int frameIndex, float time, float angle) {
   frameIndex <<= 1;
   frames[frameIndex] = time;
   frames[frameIndex + FRAME_VALUE] = angle;
  }

  /// <param name="lastTime">Last time in seconds that any animation was applied.</param>
  /// <param name="time">The time on the timeline in seconds.</param>
  public override void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
   float[] frames = this.frames;
   if (time < frames[0]) return; // Time is before first frame.
  
   Bone bone = skeleton.bones.Items[boneIndex];
   
   if (time >= frames[frames.Length - 2]) { // Time is after last frame.
    // Wrapping into -180 to 180 makes the bone turn the short way. For example, a target of 350
    // with current 10 gives 340, which wraps to -20.
    var amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
    while (amount > 180) {
     amount -= 360;
    }
    while (amount < -180) {
     amount += 360;
    }
    bone.rotation += amount * alpha;
    return;
   }

   // Interpolate between frames.
   int frameIndex = Animation.binarySearch(frames, time, 2);
   float prevFrameValue = frames[frameIndex - 1];
   float frameTime = frames[frameIndex];
   // frameIndex points at the next key and frameIndex-2 at the previous one. For keys at 1.0 and
   // 2.0 and time 1.25, percent is 1 - (-0.75)/(-1) = 0.25.
   float percent = 1 - (time - frameTime) / (frames[frameIndex + PREV_FRAME_TIME] - frameTime);
   // Clamped to 0..1 and eased with the curve of the previous key.
   percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

   // The key-to-key delta is wrapped first. For example, going from 170 to -170 moves +20 rather
   // than -340.
   float amount2 = frames[frameIndex + FRAME_VALUE] - prevFrameValue;
   while (amount2 > 180) {
    amount2 -= 360;
   }
   while (amount2 < -180) {
    amount2 += 360;
   }
   // A second wrap applies to the step from the bone's current rotation to the target.
   amount2 = bone.data.rotation + (prevFrameValue + amount2 * percent) - bone.rotation;
   while (amount2 > 180) {
    amount2 -= 360;
   }
   while (amount2 < -180) {
    amount2 += 360;
   }
   bone.rotation += amount2 * alpha;
  }
 }
}
