// Stands in for the engine's audio: AudioClip and AudioSource keep their values; playing lasts the clip's length, silently.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		float startedAt = -1f;
		float playFrom;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying
		{
			get
			{
				if (startedAt < 0f) return false;
				if (loop) return true;
				float len = clip != null ? clip.length : 0f;
				if (Time.time - startedAt + playFrom < len) return true;
				startedAt = -1f;
				return false;
			}
		}
		public float time
		{
			get { if (!isPlaying) return playFrom; float t = Time.time - startedAt + playFrom; float len = clip != null ? clip.length : 0f; return loop && len > 0f ? t % len : t; }
			set { playFrom = value; if (startedAt >= 0f) startedAt = Time.time; }
		}
		public void Play() { startedAt = Time.time; }
		/// <summary>
		/// An empty body here: no clip plays, and isPlaying and time are untouched; Unity plays the
		/// clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { startedAt = -1f; playFrom = 0f; }
	}

}
