// Stand-in for the Spine runtime (spine-csharp): Bone and BoneData, a skeleton bone's current local pose and its setup pose.
namespace Spine
{
	public class BoneData
	{
		internal float x, y, rotation, scaleX = 1, scaleY = 1;
	}

	public class Bone
	{
		internal BoneData data;
		internal float x, y, rotation, scaleX = 1, scaleY = 1;

		public Bone(BoneData data)
		{
			this.data = data;
			SetToSetupPose();
		}

		// Back to the setup pose of the bone's data; timelines key offsets from it.
		internal void SetToSetupPose()
		{
			x = data.x;
			y = data.y;
			rotation = data.rotation;
			scaleX = data.scaleX;
			scaleY = data.scaleY;
		}
	}
}
