/*
 * Each Space press takes 10 health, updates the text and gauge, and plays hit then idle, or death
 * at zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity.Examples {
public class AttackSpineboy : MonoBehaviour {

	public SkeletonAnimation spineboy;
	public SpineGauge gauge;

	public Text healthText;

	const int maxHealth = 100;
	int currentHealth = 100;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Space)) {
			currentHealth -= 10;
			healthText.text = currentHealth + "/" + maxHealth;
			if (currentHealth > 0) {
				spineboy.AnimationState.SetAnimation(0, "hit", false);
				spineboy.AnimationState.AddAnimation(0, "idle", true, 0);
				gauge.fillPercent = currentHealth / 100f;
				
			} else if (currentHealth >= 0) {
				gauge.fillPercent = 0;
				// An infinite TrackEnd keeps the death animation's track from ending.
				spineboy.AnimationState.SetAnimation(0, "death", false).TrackEnd = float.PositiveInfinity;
			}
		}
	}
}
}
