/*
 * Holds a list of Spine animation names and returns one by index or at random.
 */
using UnityEngine;
using Spine.Unity;

[System.Serializable]
public class MuliSkAnimParam
{
	[SpineAnimation("", "skAnim")]
	public string[] anims;

	public int Count {
		get {
			return anims.Length;
		}
	}

	public string GetName (int index)
	{
		// Only the upper bound is checked, so a negative index still throws.
		if (index > Count - 1) {
			return null;
		}
		return anims [index];
	}

	public string RandomName ()
	{
		// The upper bound is exclusive, so every name can be picked; an empty array throws.
		int index = UnityEngine.Random.Range (0, Count);
		return anims [index];
	}
}
