/*
 * Puzzle in which items sit on connected states. A config sets which item starts on each state, a
 * line is drawn for each bound pair, and clicking a state moves its item to an empty neighbour. On
 * restore a random config is applied. The replay button spins, and when its tween finishes the
 * same config is re-applied with movement tweens. The game unlocks once every item reports
 * IsRight, checked each time an item finishes moving.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class GameH2A : BaseMiniGame {
	[Serializable]
	public class Cfg
	{
		public GameObject list;
		public StateH2A[] states;
		public List<int> matchItemIndexs;
	}
	public ItemH2A[] items;
	public Cfg[] cfgs;
	public int gameIndex = 0;
	public DrawLine drawLine;
	public TweenRotation replayTween;

	private Cfg selectCfg = null;
	private bool isReplaying = false;

	[ContextMenu("UpdateCfg")]
	public void UpdateCfg()
	{
		// Context-menu preview: shows only the list of cfgs[gameIndex] and places its items
		// without tweens.
		var cfg = cfgs [gameIndex];
		foreach (var temp in cfgs) {
			temp.list.SetActive (cfg == temp);
		}
		UpdateInitCfg (cfg.states, cfg.matchItemIndexs);
	}

	protected override void OnRevertCacheData ()
	{
		base.OnRevertCacheData ();
		var index = Ego.GetRandomGameIndex (0, cfgs.Length);
		// selectCfg has to be set here before ReplayTweenFinish or BeUnlock can use it.
		selectCfg = cfgs [index];
		foreach (var item in cfgs) {
			item.list.SetActive (item == selectCfg);
		}

		UpdateInitCfg (selectCfg.states, selectCfg.matchItemIndexs);
	}

	public void ClickReplay()
	{
		if (isReplaying)
			return;
		AudioSystem.PlayAudioWith (AudioId.H2AReplay);
		isReplaying = true;
		// The tween is set up each time as one full turn around Z starting from zero; isReplaying
		// rejects further clicks until ReplayTweenFinish runs.
		replayTween.enabled = false;
		replayTween.from = Vector3.zero;
		replayTween.to = new Vector3 (0, 0, -360);
        EgoTool.ReplayUITweener(replayTween, true);
	}

	public void ReplayTweenFinish()
	{
		isReplaying = false;
		UpdateInitCfg (selectCfg.states, selectCfg.matchItemIndexs, true);
	}

	void UpdateLine(StateH2A[] states)
	{
		drawLine.Clean ();
		var lines = new List<DrawLineVO> ();
		// Each pair is keyed by both names and checked in both orders, so a link listed on both
		// states (A binds B and B binds A) produces one line rather than two.
		var checkLines = new Dictionary<string, bool> ();
		for (int i = 0; i < states.Length; i++) {
			var state = states [i];
			var bindStates = state.bindStates;
			foreach (var bindState in bindStates) {
				var key = state.name + "_" + bindState.name;
				var reverseKey = bindState.name + "_" + state.name;
				if (checkLines.ContainsKey (key) || checkLines.ContainsKey (reverseKey))
					continue;
				checkLines.Add (key, true);
				var newLine = new DrawLineVO ();
				newLine.from = state.transform.position;
				newLine.to = bindState.transform.position;
				newLine.color = Color.white;
				lines.Add (newLine);
			}
		}
		drawLine.DrawByPoints (lines);
	}

	void CheckUnlock()
	{
		for (int i = 0; i < items.Length; i++) {
			var item = items [i];
			if (!item.IsRight) {
				return;
			}
		}
		UnLock ();
	}

	protected override void BeUnlock ()
	{
		base.BeUnlock ();
		SetControlEnable (selectCfg.states, false);
	}

	void UpdateInitCfg(StateH2A[] states, List<int> indexs)
	{
		UpdateInitCfg (states, indexs, false);
	}

	void UpdateInitCfg(StateH2A[] states, List<int> indexs, bool useTween)
	{
		if (indexs.Count != states.Length) {
			Debug.LogError ("数据不匹配！");
		}
		// indexs gives, for each state, the index of the item placed on it, and a negative value
		// leaves that state empty; for example, {0, -1, 2} puts item 0 on state 0, leaves state 1
		// empty and puts item 2 on state 2.
		for (int i = 0; i < states.Length; i++) {
			var state = states [i];
			var bindIndex = indexs [i];
			var bindItem = GetItem (bindIndex);
			if (bindItem == null) {
				state.MoveOut ();
				continue;
			}
			state.MoveIn (bindItem, useTween);
		}
		// Lines are redrawn from the states' positions after every placement.
		UpdateLine (states);
	}

	ItemH2A GetItem(int index)
	{
		if (index < 0)
			return null;
		return items [index];
	}
}
