// Stand-in for the Spine runtime (spine-csharp): Skeleton, the posed bones, skin and tint colour of one SkeletonAnimation.
namespace Spine
{
	public class Skeleton
	{
		// Without skeleton data there are no bones, slots or skins: the lists stay empty.
		internal ExposedList<Bone> bones = new ExposedList<Bone>();
		internal string skin;
		internal float r = 1, g = 1, b = 1, a = 1;

		public float R { get { return r; } set { r = value; } }
		public float G { get { return g; } set { g = value; } }
		public float B { get { return b; } set { b = value; } }
		public float A { get { return a; } set { a = value; } }

		// The skin's attachments come from the skeleton data; with none only the name is kept.
		public void SetSkin(string skinName)
		{
			skin = skinName;
		}

		public void SetToSetupPose()
		{
			for (int i = 0; i < bones.Count; i++)
			{
				bones.Items[i].SetToSetupPose();
			}
			SetSlotsToSetupPose();
		}

		// Slots (attachment and colour per draw slot) come from the skeleton data; without it
		// there are none to reset.
		public void SetSlotsToSetupPose()
		{
		}
	}
}
