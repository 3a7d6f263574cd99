/*
 * Sets up the in-game HUD. OnAwake shows only the buttons Config supports, lays them out and
 * collects the active menu buttons, then snaps them closed. While enabled, the scene listens to
 * static guide, level and corner events. Guide start and stop force the menu open or closed. A
 * level load decides whether the prop UI is shown. isMenuBtnShow records the current menu state,
 * so that only real changes animate.
 */
using Prinebex;
using System.Collections.Generic;
using UnityEngine;


public class GameScene : EgoScene {
	public GameObject propUI;
	public BaseEffect topRightEffect;
	public BaseEffect bottomRightEffect;
	public BaseEffect topLeftEffect;
    public GameObject paintBtn;
    public GameObject hintBtn;
    public GuideStep hintGuideStep;
    public UIGrid btnGrid;
	public GameObject captureBtn;
	public GameMenuBtn[] menuBtns;
	public GameObject switchBtn;

    bool isMenuBtnShow = false;
    public float btnDelay = 0.05f;
	List<GameMenuBtn> activeMenuBtns = new List<GameMenuBtn>();


    protected override void OnAwake() {
		base.OnAwake();
        // Visibility is set before the grid is laid out and the buttons are collected, so hidden
        // buttons get no slot and no tween.
        paintBtn.SetActive(Config.SupportDraw);
        hintBtn.SetActive(Config.SupportHint);
		captureBtn.SetActive(Config.SupportCapture);
        btnGrid.Reposition();

		foreach (GameMenuBtn btn in menuBtns) {
			if (btn.gameObject.activeSelf) {
				// The current position is the grid-laid-out one and becomes each button's open
				// position.
				btn.Init(btn.transform.localPosition);
				activeMenuBtns.Add(btn);
			}
		}
		int count = activeMenuBtns.Count;
		for (int i = 0; i < count; i++) {
			GameMenuBtn btn = activeMenuBtns[i];
			// The last button gets no delay and earlier ones wait longer. With 4 buttons and
			// btnDelay 0.05 the delays are 0.15, 0.10, 0.05 and 0.
			btn.SetDelay((count - 1 - i) * btnDelay);
		}
		// Forced because isMenuBtnShow already starts false; this snaps every button to its closed
		// position without tweening.
		ShowMenuBtns(false, false, true);

        if (!Config.SupportDraw) {
            hintGuideStep.guideParam.nextStep = 10;
        }
    }


	protected override void OnEnable() {
		base.OnEnable();
        GuideManager.On_GuideStartHandle += OnGuideStartHandle;
        GuideManager.On_GuideStopHandle += OnGuideStopHandle;
		
		EgoManager.On_LevelLoadedHandle += OnLevelLoadedHandle;
		Ego.On_ShowBottomRightHandle += OnShowBottomRightHandle;
		Ego.On_ShowTopRightHandle += OnShowTopRightHandle;
		Ego.On_ShowTopLeftHandle += OnShowTopLeftHandle;

		// Catches up on anything missed while disabled: the current level's prop UI, and a guide
		// that was already running.
		UpdateScene();
		if (GuideManager.Instance.InGuide) {
			OnGuideStartHandle();
		}
    }

	protected override void OnDisable() {
		base.OnDisable();
		// Every static subscription made in OnEnable is removed here, so a disabled scene gets no
		// callbacks.
		GuideManager.On_GuideStartHandle -= OnGuideStartHandle;
		GuideManager.On_GuideStopHandle -= OnGuideStopHandle;

		EgoManager.On_LevelLoadedHandle -= OnLevelLoadedHandle;
		Ego.On_ShowBottomRightHandle -= OnShowBottomRightHandle;
		Ego.On_ShowTopRightHandle -= OnShowTopRightHandle;
		Ego.On_ShowTopLeftHandle -= OnShowTopLeftHandle;
	}

    void OnGuideStartHandle() {
        ShowMenuBtns(true, true, false);
    }

    void OnGuideStopHandle() {
        ShowMenuBtns(false, true, false);
    }

	public void ClickCaptureBtn() {
		Ego.CaptureScreen();
	}

	void OnLevelLoadedHandle(string level) {
		UpdateScene();
	}

	void OnShowTopLeftHandle(bool show, bool useEffect) {
		// With useEffect the corner effect plays; otherwise its target is toggled at once.
		if (useEffect) {
			topLeftEffect.Play(show);
		} else {
			topLeftEffect.target.SetActive(show);
		}
	}

	void OnShowBottomRightHandle(bool show, bool useEffect) {
		if (useEffect) {
			bottomRightEffect.Play(show);
		} else {
			bottomRightEffect.target.SetActive(show);
		}
	}

	void OnShowTopRightHandle(bool show, bool useEffect) {
		if (useEffect) {
			topRightEffect.Play(show);
		} else {
			topRightEffect.target.SetActive(show);
		}
	}

    public void ClickSwitchBtn() {
        // The menu stays open for the whole guide because the toggle is ignored until the guide
        // stops.
        if (GuideManager.Instance.InGuide) {
            return;
        }
		ShowMenuBtns(!isMenuBtnShow, true, false);
    }

	void ShowMenuBtns(bool show, bool useTween, bool force) {
		// A request for the state already shown does nothing unless force is set.
		if (isMenuBtnShow == show && !force) {
			return;
		}
		isMenuBtnShow = show;
		PlayMenuBtns(show, useTween);
	}

	void PlayMenuBtns(bool show, bool useTween) {
		foreach (GameMenuBtn btn in activeMenuBtns) {
			if (show) {
				btn.Show(useTween);
			} else {
				btn.Close(useTween);
			}
		}
	}

    public void ClickHintBtn() {
        GUIControl.OpenWindow(ScreenName.Hint);
    }


	void UpdateScene() {
		// With no current EgoManager the prop UI keeps whatever state it had.
		if (EgoManager.Current == null) {
			return;
		}
		bool top = true;

		string level = EgoManager.Current.CurrentLevel;
		if (Config.IsHidePropUI(level)) {
			top = false;
		}
		propUI.SetActive(top);
	}
}
