/*
 * Exposes the music volume scaled by volumeFix, which is 0.7 by default.
 */
using UnityEngine;

public class WaveAudioControl : BaseObject {
	public float volumeFix = 0.7f;

	public float Volume {
		get {
			return EgoTool.musicVolume * volumeFix;
		}
	}
}
