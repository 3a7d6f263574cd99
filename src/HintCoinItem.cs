/*
 * Plays a one-shot Spine animation for a hint coin, then runs a finish callback and hides itself.
 * isBusy stays set from Play until Close, and calls to Play during that time are ignored. The
 * animation controller is created on the first Play.
 */
using Spine.Unity;
using System;
using UnityEngine;

public class HintCoinItem : BaseObject {
	public SkeletonAnimation skAnim;
	[SpineAnimation("", "skAnim")]
	public string[] actAnims;
	[SpineAnimation("", "skAnim")]
	public string idleAnim;

    SKAnimCtl skAnimCtl;
    Action finishHandle;
    bool isBusy = false;


    public void Play(bool isEnd, Action finish) {
        if (isBusy) {
            return;
        }
        this.gameObject.SetActive(true);
        this.isBusy = true;
        if (skAnimCtl == null) {
            this.skAnimCtl = new SKAnimCtl(this.skAnim);
        }
        this.finishHandle = finish;

		int index = 0;
		if (!isEnd) {
			// A normal play picks a random action; an end play always uses the first one.
			index = UnityEngine.Random.Range(0, this.actAnims.Length);
		}
		string anim = this.actAnims[index];
		this.skAnimCtl.PlayAnimation(anim, false, this.PlayFinish);
    }

    void PlayFinish() {
        // The callback is taken and cleared before it runs, so each Play invokes it at most once.
        Action finish = finishHandle;
        finishHandle = null;
        if (finish != null) {
            finish();
        }
        this.Close();
    }

    void PlayEmptyAnim() {
        this.skAnimCtl.PlayAnimation(idleAnim, true);
    }

    public void Close() {
        if (!isBusy) {
            return;
        }
        this.isBusy = false;
        // Closing early drops the pending callback, and the idle loop is set before the object is
        // hidden.
        this.finishHandle = null;
        PlayEmptyAnim();
        this.gameObject.SetActive(false);
    }

    public bool IsBusy {
        get {
            return isBusy;
        }
    }
}
