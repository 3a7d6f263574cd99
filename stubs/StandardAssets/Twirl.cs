// Stand-in for Unity's standard image effect Twirl: the enabled flag and its angle only, no image is twirled.
namespace UnityStandardAssets.ImageEffects
{
	public class Twirl : UnityEngine.MonoBehaviour
	{
		public float angle = 50f;
	}
}
