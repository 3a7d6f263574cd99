/*
 * A click starts a half-turn effect (0 to 180) and a change to the configured level, and clicks
 * are ignored while another effect runs.
 */
using UnityEngine;

public class TimeMechine : BaseObject {

	[Level]
	public string level;

	GotoLevel gotoLevel;

	public void OnClick () {
		if(string.IsNullOrEmpty(level)){
			Debug.LogError("关卡未设置!");
			return;
		}
		if(EffectManager.IsRunning){
			return;
		}
		AudioSystem.PlayAudioWith(AudioId.ClicTimeMechine);

		// Each accepted click adds a new effect component; Play gets no callback and the level
		// change starts at once with a 1 s effect.
		TimeMechineEffect te = gameObject.AddComponent<TimeMechineEffect>();
		te.fromAnger = 0;
		te.toAnger = 180;
		EffectManager.Play(te, null);
		TimeChangeFinish();
	}

	void TimeChangeFinish(){
		// Reuses an existing GotoLevel so that repeated clicks don't stack components.
		GotoLevel gotoLevel = gameObject.GetComponent<GotoLevel>();
		if(gotoLevel == null){
			gotoLevel = gameObject.AddComponent<GotoLevel>();
		}
		gotoLevel.level = level;
		gotoLevel.effectDuration = 1f;
		gotoLevel.TurnOn();
	}
}
