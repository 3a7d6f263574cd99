/*
 * Each frame, reads the horizontal axis and the attack and jump buttons and forwards them to the
 * model's Try methods.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
public class SpineboyBeginnerInput : MonoBehaviour {

	public SpineboyBeginnerModel model;
	public string horizontalAxis = "Horizontal";
	public string attackButton = "Fire1";
	public string jumpButton = "Jump";

	void OnValidate () {
		// Fills in the model from the same GameObject when the component is edited.
		if (model == null) model = GetComponent<SpineboyBeginnerModel>();

	}

	void Update () {
		if (model == null) return;

		float x = Input.GetAxisRaw(horizontalAxis);
		model.TryMove(x);

		// Shooting repeats while the button is held, but a jump fires once per press.
		if (Input.GetButton(attackButton)) {
			model.TryShoot();
		}

		if (Input.GetButtonDown(jumpButton)) {
			model.TryJump(); 
		}
	}
}
}
