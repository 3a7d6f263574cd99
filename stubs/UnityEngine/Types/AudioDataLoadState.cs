// Stand-in for UnityEngine.AudioDataLoadState: whether a clip's sample data is loaded.
namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded = 0, Loaded = 2 }
}
