// Stand-in for UnityEngine.AudioClip: a named clip with a length in seconds (no sound data).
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

		public bool UnloadAudioData()
		{
			return true;
		}
	}
}
