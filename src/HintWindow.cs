/*
 * Runs a hint window with two tabs. The prop tab pages through props in propView, and the game tab
 * is tied to the mini-game found in the current scene. Either tab can reveal a free text answer or
 * a paid image answer on an animated paper scroll. On show it blurs the scene, hides the corner
 * HUD, wraps the Spine skeletons in SKAnimCtl controllers and picks the starting tab, and
 * OnClosing reverses these. An isBusy flag is set while paper or coin-machine animations run and
 * cleared in their callbacks, and it turns every click handler into a no-op until then. Coin
 * purchases arrive through Ego.On_BuyCoinHandle and play a machine animation that launches pooled
 * coin items, which count the label up.
 */
using UnityEngine;
using System.Collections.Generic;

using Spine.Unity;

/// <summary>
/// 三个界面：僵尸老板界面（游戏界面），卷轴展开界面（提示Tab），卷轴打开界面（游戏Tab）
/// 
/// </summary>
public class HintWindow : EgoWindow
{
    /// <summary>
    /// Coin machine skeleton. BuyFinish picks one of the buyCoin animations below by purchased coin
    /// count, and BuyCoinAnimFinish returns the machine to gameViewIdleAnim.
    /// </summary>
    public SkeletonAnimation mechineSpine;
    [SpineAnimation("", "mechineSpine")]
    public string gameViewIdleAnim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoinAnim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoin2Anim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoin5Anim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoin8Anim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoin10Anim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoin18Anim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoin20Anim;
    [SpineAnimation("", "mechineSpine")]
    public string buyCoin30Anim;
    
    public SkeletonAnimation rollerSpine;
    [SpineAnimation("", "rollerSpine")]
    public string rollIdleAnim;
    [SpineAnimation("", "rollerSpine")]
    public string rollStartAnim;
    [SpineAnimation("", "rollerSpine")]
    public string rollEndAnim;

    public SkeletonAnimation windowSpine;
    [SpineAnimation("", "windowSpine")]
    public string windowIdleAnim;
    [SpineAnimation("", "windowSpine")]
    public string windowStartAnim;
    [SpineAnimation("", "windowSpine")]
    public string windowEndAnim;

    /// <summary>
    /// Tab button skeletons. Down animations mark the selected tab and Up animations the unselected
    /// one, and each is followed by its looping idle.
    /// </summary>
    public SkeletonAnimation tabPropSpine;
    [SpineAnimation("", "tabPropSpine")]
    public string tabPropUpIdleAnim;
    [SpineAnimation("", "tabPropSpine")]
    public string tabPropUpAnim;
    [SpineAnimation("", "tabPropSpine")]
    public string tabPropDownAnim;
    [SpineAnimation("", "tabPropSpine")]
    public string tabPropDownIdleAnim;
    
    public SkeletonAnimation tabGameSpine;
    [SpineAnimation("", "tabGameSpine")]
    public string tabGameUpIdleAnim;
    [SpineAnimation("", "tabGameSpine")]
    public string tabGameUpAnim;
    [SpineAnimation("", "tabGameSpine")]
    public string tabGameDownAnim;
    [SpineAnimation("", "tabGameSpine")]
    public string tabGameDownIdleAnim;

    /// <summary>
    /// Scroll paper. paperOutAnim unrolls it before an answer shows, paperCutAnim plays when an
    /// answer is dismissed with animation, and paperIdleAnim is the rest pose.
    /// </summary>
    public SkeletonAnimation paperSpine;
    [SpineAnimation("", "paperSpine")]
    public string paperOutAnim;
    [SpineAnimation("", "paperSpine")]
    public string paperOutIdleAnim;
    [SpineAnimation("", "paperSpine")]
    public string paperCutAnim;
    [SpineAnimation("", "paperSpine")]
    public string paperIdleAnim;

    /// <summary>
    /// Played forward when an answer opens and in reverse when it is closed with animation, and
    /// rewound to its start when the level changes.
    /// </summary>
    public PlayUITweens scaleTween;
    /// <summary>
    /// Its GameObject holds the answer content. CloseAnswerView deactivates it, and ShowAnswer
    /// plays it once the answer is filled in.
    /// </summary>
    public UIPlayTween viewTween;
    public GameObject topRight;

    /// <summary>
    /// Paid answers show as this texture and free answers as text in answerLabel. ShowAnswer
    /// activates exactly one of the two.
    /// </summary>
    public UITexture answerText;
    public SceneLabel answerLabel;

    public HintPropView propView;
    public GameObject gameView;
    public SceneLabel freeViewBtnLabel;
    public SceneLabel payViewBtnLabel;
    public SceneLabel gameViewContentLabel;
    public UILabel coinCountLabel;

    /// <summary>
    /// Active only while a paid answer for a game or randomGame hint is open and a mini-game exists
    /// in the scene.
    /// </summary>
    public GameObject skipObj;

    public GameObject coinPrefab;
    public Transform coinParent;

    /// <summary>
    /// Created lazily on the first OnShowIng, so no animation path here can run before the window
    /// has been shown once.
    /// </summary>
    private SKAnimCtl mechineAnimCtl;
    private SKAnimCtl paperAnimCtl;

    private SKAnimCtl tabPropBtnAnimCtl;
    private SKAnimCtl tabGameBtnAnimCtl;

    /// <summary>
    /// True while a paper or coin-machine animation runs. CanControl reads it to block input.
    /// </summary>
    private bool isBusy;
    /// <summary>
    /// Selects the source CurrentHintId uses: the scene name on the game tab, the selected prop id
    /// otherwise.
    /// </summary>
    private bool isGameTab = false;
    /// <summary>
    /// While true, tab switching, paging, buying and both view buttons are refused.
    /// </summary>
    private bool isAnswerShow = false;
    private bool isPayAnswerShow = false;

    private BaseMiniGame currentMiniGame;
    /// <summary>
    /// Kept between shows so UpdateByOpenState resets the answer view only when the level has
    /// changed.
    /// </summary>
    private string currentScene = string.Empty;

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);

        // The blur, hidden HUD corners and active topRight last for the window's lifetime, and
        // OnClosing undoes each of them.
        topRight.SetActive(true);

        if (ObjectControl.instance != null) {
            ObjectControl.instance.SetBlur(true,4f);
        }

        Ego.ShowBottomRight(false);
        Ego.ShowTopRight(false);
        Ego.ShowTopLeft(false);

        if (mechineAnimCtl == null) {
            mechineAnimCtl = new SKAnimCtl(mechineSpine);
        }

        if (paperAnimCtl == null) {
            paperAnimCtl = new SKAnimCtl(paperSpine);
        }

        if (tabPropBtnAnimCtl == null) {
            tabPropBtnAnimCtl = new SKAnimCtl(tabPropSpine);
        }

        if (tabGameBtnAnimCtl == null) {
            tabGameBtnAnimCtl = new SKAnimCtl(tabGameSpine);
        }

        if (propView != null) {
            // Selecting another prop re-evaluates the button labels and coin count through
            // UpdateStates.
            propView.propChangeHandle = SelectPropChanged;
        }

        // The prop view is closed without tween here, and UpdateByOpenState then reopens whichever
        // tab applies.
        propView.SetDirty();
        propView.Close(false);

        UpdateByOpenState();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Purchase events are handled only while the window is enabled.
        Ego.On_BuyCoinHandle += OnBuyCoinHandle;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Ego.On_BuyCoinHandle -= OnBuyCoinHandle;
    }

    private void OnBuyCoinHandle(string productId)
    {
        // Only an inited product config starts the coin animation. The shop is closed first so the
        // machine animation is visible.
        ProductVO product = ConfigManager.GetProductConfig(productId);
        if (product.inited)
        {
            GUIControl.CloseWindow(ScreenName.Shop);
            BuyFinish(product.count);
        }
    }

    private void UpdateByOpenState()
    {
        // Re-reads the level and searches the scene for a mini-game on every show.
        string tmp = LevelControl.CurrentLevel;
        string lastScene = currentScene;
        currentScene = tmp;
        currentMiniGame = GameObject.FindObjectOfType<BaseMiniGame>();

        // The game tab is chosen only when the scene has a hint config and a still-locked
        // mini-game. Force makes ChangeTab refresh tab art and labels even when isGameTab already
        // matches.
        if (ConfigManager.HasHintConfig(currentScene) && currentMiniGame != null && !currentMiniGame.GameIsUnlock)
        {
            ChangeTab(0,false,true);
        }
        else
        {
            ChangeTab(1, false, true);
        }

        // On the same level an open answer and the scaled view are kept. A different level,
        // including the first show when currentScene was empty, rewinds the scale tween and clears
        // the answer.
        if (lastScene != tmp)
        {
            scaleTween.CloseTweens();
            scaleTween.SetupToBeginning();

            //重置界面
            CloseAnswer();
        }
    }

    protected override void OnClosing()
    {
        base.OnClosing();

        topRight.SetActive(false);

        if (ObjectControl.instance != null) {
            ObjectControl.instance.SetBlur(false);
        }

        Ego.ShowBottomRight(true);
        Ego.ShowTopRight(true);
        Ego.ShowTopLeft(true);

        // Pooled coins still in flight are closed so they do not linger into the next show.
        CloseAllCoins();
    }

    protected override void OnBackScreenHandle()
    {
        // Back navigation is ignored during animations, so the window cannot close mid-sequence.
        if (!CanControl)
        {
            return;
        }

        base.OnBackScreenHandle();
    }

    public void ClickPropLeftBtn()
    {
        if (!CanControl)
        {
            return;
        }

        // Paging applies only on the prop tab with no answer open.
        if (isAnswerShow)
        {
            return;
        }

        if (isGameTab)
        {
            return;
        }

        propView.PrePage();

        AudioSystem.PlayAudioWith(AudioId.HintPageBtn);
    }

    public void ClickPropRightBtn()
    {
        if (!CanControl)
        {
            return;
        }

        if (isAnswerShow)
        {
            return;
        }

        if (isGameTab)
        {
            return;
        }

        propView.NextPage();

        AudioSystem.PlayAudioWith(AudioId.HintPageBtn);
    }

    public void ClickBuyBtn()
    {
        if (!CanControl)
        {
            return;
        }

        if (isAnswerShow)
        {
            return;
        }

        // Opens the shop. A completed purchase comes back through OnBuyCoinHandle.
        ConfirmBuyProp();

        AudioSystem.PlayAudioWith(AudioId.HintBuyBtn);
    }

    public void ClickTabGameBtn()
    {
        if (!CanControl)
        {
            return;
        }

        if (isAnswerShow)
        {
            return;
        }

        // Index 0 is the game tab and 1 the prop tab, as ChangeTab expects.
        ChangeTab(0, true);
    }

    public void ClickTabPropBtn()
    {
        if (!CanControl)
        {
            return;
        }

        if (isAnswerShow)
        {
            return;
        }

        ChangeTab(1, true);
    }

    public void ClickCloseAnswerBtn()
    {
        if (!CanControl)
        {
            return;
        }

        // Unlike the other buttons this does not check isAnswerShow. It plays the cut animation
        // and reverse scale, then resets the answer state.
        CloseAnswerViewByTween(null);
    }

    /// <summary>
    /// Pool of coin items under coinParent. It grows on demand and the shown code never removes
    /// entries.
    /// </summary>
    private List<HintCoinItem> cacheCoinItems = new List<HintCoinItem>();
    private void CloseAllCoins()
    {
        int tempCount = cacheCoinItems.Count;
        for (int i = 0; i < tempCount; i++)
        {
            HintCoinItem item = cacheCoinItems[i];
            item.Close();
        }
    }

    /// <summary>
    /// isEnd marks the last coin of a purchase, and finish is handed to the item's Play.
    /// </summary>
    private void ShootOneCoin(bool isEnd,System.Action finish)
    {
        HintCoinItem item = GetOrCreateCoinItem();
        item.Play(isEnd,finish);
    }

    /// <summary>
    /// Reuses the first item that is not busy, otherwise instantiates coinPrefab under coinParent
    /// and adds it to the pool. Example: with three pooled coins all in flight, a fourth is
    /// created.
    /// </summary>
    private HintCoinItem GetOrCreateCoinItem()
    {
        HintCoinItem item = null;

        int tempCount = cacheCoinItems.Count;
        for (int i = 0; i < tempCount; i++)
        {
            HintCoinItem temp = cacheCoinItems[i];
            if(!temp.IsBusy)
            {
                item = temp;
                break;
            }
        }

        if (item == null)
        {
            GameObject ins = EgoTool.Instance(coinPrefab, coinParent);
            HintCoinItem comp = ins.GetComponent<HintCoinItem>();
            item = comp;

            cacheCoinItems.Add(comp);
        }

        return item;
    }

    #region View Btn

    private void CloseAnswerViewByTween(System.Action finish)
    {
        // Input stays blocked for the cut animation. CloseAnswer and finish run only after it
        // ends, so finish sees isAnswerShow already false.
        SetBusy();
        scaleTween.PlayReverse();
        paperAnimCtl.PlayAnimation(paperCutAnim, false, () =>
        {
            CloseAnswer();
            CleanBusy();

            if (finish != null)
            {
                finish();
            }
        });
    }

    public void ClickFreeViewBtn()
    {
        if (!CanControl)
        {
            return;
        }

        if (isAnswerShow)
        {
            return;
        }

        // No hint for the current tab means both view buttons do nothing.
        if (!CurrentHasHint)
        {
            return;
        }

        AudioSystem.PlayAudioWith(AudioId.HintBtn1);

        FreeView();
    }

    public void ClickPayViewBtn()
    {
        if (!CanControl)
        {
            return;
        }

        if (isAnswerShow)
        {
            return;
        }

        if (!CurrentHasHint)
        {
            return;
        }

        AudioSystem.PlayAudioWith(AudioId.HintBtn1);

        // A hint already bought opens directly. Otherwise one unit is charged through PayProduct,
        // and if that fails an alert offers the shop.
        if (UserData.HasBoughtProduct(CurrentHintId))
        {
            PayView();
        }
        else
        {
            if (UserData.PayProduct(CurrentHintId, 1))
            {
                // Refreshing first switches the pay label to its bought text and updates the coin
                // count before the answer opens.
                UpdateStates();

                PayView();
            }
            else
            {
                AlertWindow.Show(DialogId.noMoneyAlert_hint, ConfirmBuyProp);
            }
        }
    }

    public void ClickSkipBtn()
    {
        if (!CanControl)
        {
            return;
        }

        if (!CurrentHasHint)
        {
            return;
        }

        // Skipping is offered only from an open paid answer, the same condition
        // CheckShowSkipOption uses to show skipObj.
        if (!isAnswerShow)
        {
            return;
        }

        if (!isPayAnswerShow)
        {
            return;
        }

        AlertWindow.Show(DialogId.hintSkipAlert, ConfirmSkip);
    }

    private void ConfirmSkip()
    {
        // Unlocks the mini-game, then closes the answer with animation and after it the whole
        // window. Without a mini-game nothing happens.
        if (currentMiniGame != null)
        {
            currentMiniGame.UnLock();

            CloseAnswerViewByTween(() => { 
                CloseScreen();
            });
        }
    }

    private void CheckShowSkipOption()
    {
        bool canSkip = false;

        // Any case other than a paid game or randomGame answer with a mini-game present hides the
        // skip option.
        if (isPayAnswerShow)
        {
            if (CurrentHintVO.type == HintType.game || CurrentHintVO.type == HintType.randomGame)
            {
                canSkip = currentMiniGame != null;
            }
        }

        skipObj.SetActive(canSkip);
    }

    #endregion

    private void ConfirmBuyProp()
    {
        GUIControl.OpenWindow(ScreenName.Shop);
    }

    private void SelectPropChanged()
    {
        UpdateStates();
    }

    private void UpdateStates()
    {
        // Cost labels appear only when the current id resolves to a hint config.
        if (CurrentHasHint)
        {
            ShowCostLabel(true);

            if (UserData.HasBoughtProduct(CurrentHintId))
            {
                payViewBtnLabel.ChangeDialog(DialogId.payedViewBtn_hint);
            }
            else
            {
                string content = ConfigManager.GetDialogText(DialogId.payViewBtn_hint);
                // The price is formatted as 1, matching the count PayProduct charges in
                // ClickPayViewBtn.
                content = string.Format(content, 1);
                payViewBtnLabel.ChangeText(content);
            }
        }
        else
        {
            ShowCostLabel(false);
        }

        //game tab
        if (isGameTab)
        {
            if (CurrentHasHint)
            {
                gameViewContentLabel.ChangeDialog(DialogId.foundGame_hint);
            }
            else
            {
                gameViewContentLabel.ChangeDialog(DialogId.noGame_hint);
            }
        }

        // Always ends by setting the coin label to the real count, replacing any value FakeAddCoin
        // showed.
        UpdateCoinNum();
    }

    private void ShowCostLabel(bool show)
    {
        freeViewBtnLabel.gameObject.SetActive(show);
        payViewBtnLabel.gameObject.SetActive(show);
    }

    private void ChangeTab(int type,bool useTween)
    {
        ChangeTab(type, useTween, false);
    }

    private void ChangeTab(int type, bool useTween,bool force)
    {
        bool tmpIsGameTab = type == 0;
        // Without force, selecting the tab that is already active does nothing.
        if (isGameTab == tmpIsGameTab && !force)
        {
            return;
        }

        AudioSystem.PlayAudioWith(AudioId.HintBtn2);

        // Any type other than 0 is the prop tab. Example: type 1 gives newType 1, selecting the
        // prop button, and oldType 0, raising the game button.
        int newType = tmpIsGameTab ? 0 : 1;
        int oldType = tmpIsGameTab ? 1 : 0;

        // isGameTab must be set before SelectTab and UpdateStates, since UpdateTabView and
        // CurrentHintId read it.
        isGameTab = tmpIsGameTab;
        SelectTab(newType, useTween);
        UnSelectTab(oldType, useTween);

        UpdateStates();
    }

    private void SelectTab(int type,bool useTween)
    {
        // With tween it plays the one-shot down animation and then calls itself without tween. On
        // tweened changes the panels therefore swap only after the button animation ends.
        if (useTween)
        {
            if (type == 0)
            {
                tabGameBtnAnimCtl.PlayAnimation(tabGameDownAnim, false, () =>
                { 
                    SelectTab(type,false);
                });
            }
            else
            {
                tabPropBtnAnimCtl.PlayAnimation(tabPropDownAnim, false, () => {
                    SelectTab(type, false);
                });
            }
        }
        else
        {
            // Passes true, so propView always shows or closes with its own tween at this step.
            UpdateTabView(true);

            if (type == 0)
            {
                tabGameBtnAnimCtl.PlayAnimation(tabGameDownIdleAnim,true);
            }
            else
            {
                tabPropBtnAnimCtl.PlayAnimation(tabPropDownIdleAnim, true);
            }
        }
    }

    private void UpdateTabView(bool useTween)
    {
        if (!isGameTab)
        {
            propView.Show(useTween);
            gameView.SetActive(false);
        }
        else
        {
            propView.Close(useTween);
            gameView.SetActive(true);
        }
    }

    private void UnSelectTab(int type, bool useTween)
    {
        // Same two-step pattern as SelectTab using the up animations, but it never touches the
        // panels.
        if (useTween)
        {
            if (type == 0)
            {
                tabGameBtnAnimCtl.PlayAnimation(tabGameUpAnim, false, () =>
                {
                    UnSelectTab(type, false);
                });
            }
            else
            {
                tabPropBtnAnimCtl.PlayAnimation(tabPropUpAnim, false, () => {
                    UnSelectTab(type, false);
                });
            }
        }
        else
        {
            if (type == 0)
            {
                tabGameBtnAnimCtl.PlayAnimation(tabGameUpIdleAnim, true);
            }
            else
            {
                tabPropBtnAnimCtl.PlayAnimation(tabPropUpIdleAnim, true);
            }
        }
    }

    private void FreeView()
    {
        ViewAnswer(ShowFreeAnswer);
    }

    private void PayView()
    {
        ViewAnswer(ShowPayAnswer);
    }

    /// <summary>
    /// Order: scale up, hide any previous answer content, then block input while the paper unrolls.
    /// When the paper finishes it loops its out-idle and finish fills in the answer.
    /// </summary>
    private void ViewAnswer(System.Action finish)
    {
        //放大视图
        scaleTween.PlayForward();

        //先关闭一遍视图
        CloseAnswerView();

        SetBusy();
        //放纸条动画
        paperAnimCtl.PlayAnimation(paperOutAnim, false, () =>
        {
            paperAnimCtl.PlayAnimation(paperOutIdleAnim, true);

            //绑定回答
            CleanBusy();

            if (finish != null)
            {
                finish();
            }
        });
    }

    private void ShowFreeAnswer()
    {
        if (!CurrentHasHint)
        {
            return;
        }

        // The free answer is the hint's dialog text, looked up by dialogId.
        ShowAnswer(CurrentHintVO.dialogId.ToString(), 0);
    }

    private void ShowPayAnswer()
    {
        if (!CurrentHasHint)
        {
            return;
        }

        // The paid answer is a texture named by resourceId. For randomGame, the index from
        // GetRandomGameIndex(0, 3) plus one is appended, so index 0 gives resourceId + "_1". Game
        // hints always get "_1", and other types use resourceId unchanged.
        string id = CurrentHintVO.resourceId;
        if (CurrentHintVO.type == HintType.randomGame)
        {
            int randomIndex = Ego.GetRandomGameIndex(0, 3);
            id = id + "_" + (randomIndex + 1);
        }
        else if (CurrentHintVO.type == HintType.game)
        {
            id += "_1";
        }
        ShowAnswer(id, 1);
    }

    private void ShowAnswer(string id, int type)
    {
        // Type 0 shows text and any other value shows a texture. The flags set here drive input
        // blocking and the skip option.
        isAnswerShow = true;

        if (type == 0)
        {
            isPayAnswerShow = false;

            string answer = ConfigManager.GetDialogText(id);
            answerLabel.ChangeText(answer);
            answerLabel.gameObject.SetActive(true);
            answerText.gameObject.SetActive(false);
        }
        else
        {
            isPayAnswerShow = true;

            // The texture set is chosen by tab: game hint textures on the game tab, prop hint
            // textures otherwise.
            Texture2D tex = isGameTab ? ConfigManager.GetGameHintTexture<Texture2D>(id) : ConfigManager.GetPropHintTexture<Texture2D>(id);
            answerText.mainTexture = tex;
            answerText.MakePixelPerfect();
            answerText.gameObject.SetActive(true);
            answerLabel.gameObject.SetActive(false);
        }

        viewTween.Play(true);

        CheckShowSkipOption();
    }

    /// <summary>
    /// 动画关闭视图
    /// </summary>
    private void CloseAnswer()
    {
        // Resets at once with no animation. It is used after the cut animation and when the level
        // changes.
        paperAnimCtl.PlayAnimation(paperIdleAnim, true);

        isAnswerShow = false;
        isPayAnswerShow = false;
        CloseAnswerView();
    }

    private void CloseAnswerView() {
        viewTween.gameObject.SetActive(false);
    }

    /// <summary>
    /// Coin count before a purchase. Each mid-sequence coin increments it so the label counts up
    /// visibly before UpdateCoinNum shows the real total.
    /// </summary>
    private int cacheOldCoin = 0;
    private void BuyFinish(int coinNum)
    {
        cacheOldCoin = UserData.CoinCount;

        SetBusy();

        // Thresholds are checked from largest down. Example: 25 gives buyCoin20Anim, 9 gives
        // buyCoin8Anim, and 3, 4 or anything below 1 keep the default buyCoinAnim.
        string buyAnim = buyCoinAnim;
        if (coinNum == 1)
        {
            buyAnim = buyCoinAnim;
        }
        else if (coinNum == 2)
        {
            buyAnim = buyCoin2Anim;
        }
        else if (coinNum >= 30)
        {
            buyAnim = buyCoin30Anim;
        }
        else if (coinNum >= 20)
        {
            buyAnim = buyCoin20Anim;
        }
        else if (coinNum >= 18)
        {
            buyAnim = buyCoin18Anim;
        }
        else if (coinNum >= 10)
        {
            buyAnim = buyCoin10Anim;
        }
        else if (coinNum >= 8)
        {
            buyAnim = buyCoin8Anim;
        }
        else if (coinNum >= 5)
        {
            buyAnim = buyCoin5Anim;
        }
        // The 1 and 2 coin animations refresh the label themselves when they end. Larger ones
        // leave that to CoinEnterFinish from the last coin.
        if (buyAnim == buyCoinAnim || buyAnim == buyCoin2Anim)
        {
            mechineAnimCtl.PlayAnimation(buyAnim, false, () => {
                BuyCoinAnimFinish();
                UpdateCoinNum();
            });
        }
        else
        {
            mechineAnimCtl.PlayAnimation(buyAnim, false, BuyCoinAnimFinish);
        }
    }

    public void ShootOneCoinAnim()
    {
        // A mid-sequence coin whose completion raises the displayed count by one through
        // FakeAddCoin.
        ShootOneCoin(false,FakeAddCoin);
    }

    public void ShootOneCoinEndAnim()
    {
        // The final coin. Its completion sets the label to UserData.CoinCount.
        ShootOneCoin(true,CoinEnterFinish);
    }

    private void BuyCoinAnimFinish()
    {
        // Input is released when the machine animation ends, even if coins are still in flight.
        PlayMechineIdle();
        CleanBusy();
    }

    private void CoinEnterFinish()
    {
        UpdateCoinNum();
    }

    private void FakeAddCoin()
    {
        cacheOldCoin++;
        coinCountLabel.text = string.Format("{0}", cacheOldCoin);
    }

    private void UpdateCoinNum()
    {
        coinCountLabel.text = string.Format("{0}", UserData.CoinCount);
    }

    private void PlayMechineIdle()
    {
        mechineAnimCtl.PlayAnimation(gameViewIdleAnim,true);
    }

    private void SetBusy() {
        isBusy = true;
    }

    private void CleanBusy() {
        isBusy = false;
    }

    #region Property

    private bool CanControl
    {
        get {
            return !isBusy;
        }
    }

    private bool CurrentHasHint
    {
        get {
            // An empty id is what the game tab yields when no locked mini-game is present, so that
            // case has no hint.
            if (string.IsNullOrEmpty(CurrentHintId))
            {
                return false;
            }

            if (ConfigManager.HasHintConfig(CurrentHintId))
            {
                return true;
            }

            return false;
        }
    }

    private bool HasMiniGame
    {
        get
        {
            return currentMiniGame != null && !currentMiniGame.GameIsUnlock;
        }
    }

    private HintVO CurrentHintVO
    {
        get {
            return ConfigManager.GetHintConfig(CurrentHintId);
        }
    }

    private string CurrentHintId
    {
        get
        {
            // Game tab: the scene name, but only while its mini-game is still locked. Prop tab:
            // the selected PropId's numeric value as text, so a value of 7 gives "7".
            string id = isGameTab ? (HasMiniGame? currentScene : string.Empty) : ((int)SelectPropId).ToString();
            return id;
        }
    }

    private PropId SelectPropId
    {
        get {
            return propView.SelectPropId;
        }
    }

    #endregion
}
