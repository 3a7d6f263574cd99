/*
 * On awake, activates the target at a randomly chosen index and hides the rest. With useRandomSeed
 * the choice follows UserData.RandomSeed; otherwise seed 0 is passed.
 */
using UnityEngine;

public class RandomShow : BaseObject {
	public GameObject[] targets;
	public bool useRandomSeed = true;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		int num = targets.Length;
		int randomSeed = useRandomSeed ? UserData.RandomSeed : 0;
		int index = Ego.GetRandomGameIndex (0, num, randomSeed);
		for (int i = 0; i < num; i++) {
			var item = targets [i];
			item.SetActive (i == index);
		}
	}
}
