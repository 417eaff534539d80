// Stand-in for the Unity engine: audio. Sources keep what they are given and play nothing; a clip "plays" for its length.
namespace UnityEngine
{
	public enum AudioType { UNKNOWN = 0, WAV = 20 }

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public sealed class AudioSource : Behaviour
	{
		float playEnd_ = -1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return playEnd_ >= 0f && (loop || Time.time < playEnd_); } }

		public void Play()
		{
			if (clip != null) {
				playEnd_ = Time.time + clip.length;
			}
		}
		public void Stop() { playEnd_ = -1f; }
	}

	public sealed class AudioListener : Behaviour {}
}
