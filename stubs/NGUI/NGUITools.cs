// Stand-in for NGUI's NGUITools: the sound volume kept in PlayerPrefs "Sound" and an inclusive random range.
using UnityEngine;

static public class NGUITools
{
	/// <summary>Volume for UI sounds, 0..1, saved as "Sound" (1 when never set).</summary>
	static public float soundVolume
	{
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { PlayerPrefs.SetFloat("Sound", value); }
	}

	/// <summary>A random integer from min to max, both included.</summary>
	static public int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}
}
