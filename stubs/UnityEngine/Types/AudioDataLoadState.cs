// Stand-in for UnityEngine.AudioDataLoadState: whether a clip's sample data is loaded.
namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
}
