// Stand-in for UnityEngine.AudioSource (state only): playing lasts until the clip's length has passed on Time.time, unless it loops.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		/// <summary>Kept only: nothing plays by itself here.</summary>
		public bool playOnAwake = true;
		public int priority = 128;

		bool playing;
		float startTime;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		/// <summary>The play position in seconds.</summary>
		public float time
		{
			get
			{
				if (!playing || clip == null)
					return 0f;
				float t = Time.time - startTime;
				if (loop && clip.length > 0f)
					return t % clip.length;
				return Mathf.Min(t, clip.length);
			}
			set { startTime = Time.time - value; }
		}

		public void Play()
		{
			if (clip != null)
				clip.loadState = AudioDataLoadState.Loaded;
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
