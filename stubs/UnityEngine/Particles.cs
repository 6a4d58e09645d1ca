// Stand-in for the Unity engine: particles (ParticleSystem, legacy ParticleEmitter); values are held, nothing is emitted
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public Color startColor = Color.white;
		public bool enableEmission = true;
		bool playing;

		public bool isPlaying { get { return playing; } }

		// With its child systems, as the engine does by default.
		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			SetPlaying(true, withChildren);
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			SetPlaying(false, withChildren);
		}

		void SetPlaying(bool value, bool withChildren)
		{
			playing = value;
			if (withChildren)
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
					ps.playing = value;
		}
	}

	public class ParticleEmitter : Component
	{
		public Vector3 localVelocity;
		public Vector3 worldVelocity;
	}
}
