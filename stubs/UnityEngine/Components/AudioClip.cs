// Stand-in for UnityEngine.AudioClip: a named clip with a length in seconds and a load state (no sound data).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float m_Length;

		/// <summary>Host side: a clip that lasts length seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		public float length { get { return m_Length; } }

		/// <summary>Loaded until UnloadAudioData; playing it loads it again.</summary>
		public AudioDataLoadState loadState { get; internal set; } = AudioDataLoadState.Loaded;

		public bool UnloadAudioData()
		{
			loadState = AudioDataLoadState.Unloaded;
			return true;
		}
	}
}
