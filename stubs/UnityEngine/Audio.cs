// Stand-in for the Unity engine: audio (AudioClip, AudioSource); values are held, nothing is heard
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; a blank placeholder clip is empty.
		public float length;

		public AudioClip()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool mute;
		public float panLevel = 1f;
		bool playing;

		// True from Play until Stop or Pause.
		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
