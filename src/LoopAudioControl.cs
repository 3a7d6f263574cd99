/*
 * Each time the object is enabled, the configured clip is loaded and played. PlayFromRandomTime
 * can then move playback to a random point within the clip.
 */
using UnityEngine;
public class LoopAudioControl : BaseObject {
	public AudioSource audioSource;
	public AudioId audioId = AudioId.None;

	protected override void OnEnable ()
	{
		base.OnEnable ();
        if (audioId != AudioId.None)
        {
			audioSource.clip = AudioSystem.GetAudioWith (audioId);
			audioSource.Play ();
        }
	}

	public void PlayFromRandomTime() {
		if (audioSource.clip != null) {
			float length = audioSource.clip.length;
			float time = Random.Range (0, length);
			audioSource.time = time;
		}
	}
}
