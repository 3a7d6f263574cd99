/*
 * Drives a book drawn with a Spine skeleton. Each flip hides the current page and both arrow
 * buttons, then plays a one-shot flip animation. When that animation's completion callback fires,
 * the neighbouring page is shown and faded in, the buttons are updated and an idle animation
 * loops. isPaging blocks further flips until the callback arrives, and curIndex changes only
 * inside ShowPage.
 */
using UnityEngine;
using Spine.Unity;
public class BookH4B : BaseObject {
	public SkeletonAnimation skAnim;
	[SpineAnimation("", "skAnim")]
	public string nextPageAnim;
	[SpineAnimation("", "skAnim")]
	public string prePageAnim;
	[SpineAnimation("", "skAnim")]
	public string normalAnim;
	[SpineAnimation("", "skAnim")]
	public string normalLastAnim;
	[SpineAnimation("", "skAnim")]
	public string normalLast2Anim;
	[Header("Other")]
    public GameId pencilUseId;
	//左右翻页按钮
	public GameObject leftBtn;
	public GameObject rightBtn;
    public GameObject[] pages;

	private bool isPaging = false;
	private SKAnimCtl skAnimCtl;
	private int curIndex = 0;

    protected override void OnAwake ()
    {
		base.OnAwake ();
		skAnimCtl = new SKAnimCtl (skAnim);
    }

    protected override void OnStart ()
    {
	    base.OnStart();
        // Every page starts hidden, so only the page ShowPage activates is visible.
        for (int i = 0; i < PageCount; i++) {
            pages[i].SetActive(false);
        }
        ShowPage(curIndex);
    }

    public void NextPage()
    {
        // Clicks are ignored while a flip is running; the finish callback clears the flag.
        if (isPaging)
            return;
        PlayPageAudio();
		HideAll ();
        isPaging = true;
        skAnimCtl.PlayAnimation(nextPageAnim, false, NextPageFinish);
    }

    public void PrePage()
    {
        if (isPaging)
            return;
        PlayPageAudio();
		HideAll ();
        isPaging = true;
        skAnimCtl.PlayAnimation(prePageAnim, false, PrePageFinish);
    }

	void PlayPageAudio () {
		AudioSystem.PlayAudioWith (AudioId.H4BFlipPage);
	}

	void HideAll()
	{
		ShowPageEffect (curIndex, false);
		leftBtn.SetActive (false);
		rightBtn.SetActive (false);
	}

    void NextPageFinish()
    {
        isPaging = false;
        // Staying in range depends on the buttons: the right button is active only while
        // FlipEnable(true) holds, so curIndex + 1 is always a valid page.
        ShowPage(curIndex + 1);
    }

    void PrePageFinish()
    {
        isPaging = false;
        ShowPage(curIndex - 1);
    }

    void PlayNormalAnim()
    {
        // The last page picks its idle loop from the unlock state of pencilUseId. For example,
        // with 4 pages at curIndex 3, it plays normalLast2Anim once the game is unlocked and
        // normalLastAnim before that.
        bool isLastPage = curIndex == PageCount - 1;
        string anim = normalAnim;
        if (isLastPage) {
            anim = UserData.GameIsUnLock(pencilUseId) ? normalLast2Anim : normalLastAnim;
        }
        skAnimCtl.PlayAnimation(anim, true);
    }

	void UpdateBtnState()
	{
		leftBtn.SetActive (FlipEnable(false));
		rightBtn.SetActive (FlipEnable(true));
	}

    void ShowPageEffect(int index, bool foward)
    {
        // Tween components are added on first use and reused afterwards. Playing forward fades
        // alpha from 0 to 1 over 0.2s; playing in reverse fades it out and disables the page when
        // the reverse finishes.
        GameObject page = pages[index];
		var playTween = page.GetComponent<UIPlayTween>();
		if (playTween == null) {
			playTween = page.AddComponent<UIPlayTween> ();
			playTween.tweenGroup = 10;
		}
		playTween.resetIfDisabled = false;
		playTween.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
		playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		playTween.includeChildren = true;
		var alphaTween = page.GetComponent<EgoTweenAlpha> ();
		if (alphaTween == null) {
			alphaTween = page.gameObject.AddComponent<EgoTweenAlpha> ();
			alphaTween.duration = 0.2f;
			alphaTween.from = 0;
			alphaTween.to = 1;
			alphaTween.ignoreTimeScale = false;
			alphaTween.tweenGroup = 10;
		}
		playTween.Play (foward);
	}

	/// <summary>
	/// Forward is allowed while a later page exists, backward while curIndex is above 0; for
	/// example, with 3 pages at index 2 only the left button is shown.
	/// </summary>
	bool FlipEnable(bool forward) {
		if (forward) {
			return curIndex < PageCount - 1;
		} else {
			return curIndex > 0;
		}
	}

    void ShowPage(int index)
    {
        // With an empty pages array nothing is shown and no idle animation plays.
        if (PageCount == 0)
            return;
		curIndex = index;
        pages[index].SetActive(true);
		ShowPageEffect (index, true);
		UpdateBtnState ();
		PlayNormalAnim ();
    }

    int PageCount {
        get {
            return pages.Length;
        }
    }
}
