// Stand-in for Unity's standard image effect BlurOptimized: the enabled flag and its parameters only, no image is blurred.
namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : UnityEngine.MonoBehaviour
	{
		public float blurSize = 3f;
	}
}
