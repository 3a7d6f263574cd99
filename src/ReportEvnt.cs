/*
 * Sends a StageClear analytics event whose single parameter is the replay count plus one, and both
 * public methods send this same event.
 */
using UnityEngine;
using LLH.Inde.SDK;

public class ReportEvnt : BaseObject {

	public void ReportFirstPlayFinishEvent(){
		ReportStateClear ();
	}

	public void ReportTwicePlayFinishEvent(){
		ReportStateClear ();
	}

	void ReportStateClear(){
		string replayIndex = (UserData.ReplayCount + 1).ToString ();
		FenvebexHelper.ReportEvent ("StageClear", new string[] { replayIndex });
	}
}
