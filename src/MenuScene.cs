/*
 * Main menu. New game and continue both set a level on gotoLevel and turn it on, and both ignore
 * clicks while it is already on. The continue button is enabled only while save data exists, and
 * it is refreshed on every user data change and on enable. Each LateUpdate keeps NGUI anchors over
 * their world-space counterparts.
 */
using UnityEngine;

using QUARORIO;
using QUARORIO.Analytics;

public class MenuScene : EgoScene
{
    public GotoLevel gotoLevel;
    public UIButton continueBtn;

    public Transform[] worldAnchors;
    public Transform[] nguiAnchors;

    public GameObject bird;

    protected override void OnAwake()
    {
        base.OnAwake();

        //鸟
        if (Config.IsGameNeedUnlock())
        {
            bird.gameObject.SetActive(false);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UserData.On_UserDataChanged += OnUserDataChanged;
        OnUserDataChanged();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UserData.On_UserDataChanged -= OnUserDataChanged;
    }

    private void OnUserDataChanged()
    {
        continueBtn.isEnabled = UserData.HasGameData;
    }

    public void StartGame()
    {
        if (gotoLevel.IsTurnOn)
        {
            return;
        }

        if (UserData.HasGameData)
        {
            // Existing progress must be confirmed before it is overwritten.
            AlertWindow.Show(DialogId.newGameAlert,ConfirmNewGame);
        }
        else
        {
            ConfirmNewGame();
        }
    }

    private void ConfirmNewGame()
    {
        //第一周目
        bool isFirstPlay = UserData.CurPlayingType == TwicePlayType.first;

        GameId gameId = GameId.C4RocketLaunch;
        if (!isFirstPlay)
        {
            gameId = GameId.TruthGame;
        }

        if (UserData.GameIsUnLock(gameId))
        {
            isFirstPlay = false;

            UserData.ReplayCount++;

            Debug.Log("进入二周目!");
        }

        string startLevel = Config.FIRST_LEVEL;
        // Only a true first play starts at TeachLevel with the guide. Every other run starts at
        // FIRST_LEVEL.
        if (isFirstPlay)
        {
            startLevel = Config.TeachLevel;
        }

        // Data is deleted before HasGameData and RandomSeed are set, so those two values survive
        // the reset.
        UserData.DeleteGameData();

        UserData.HasGameData = true;
        UserData.RandomSeed = Config.GetRandomSeed;

        gotoLevel.level = startLevel;
        gotoLevel.TurnOn();

        if (isFirstPlay)
        {
            GuideManager.Instance.GuideStart();
        }
    }

    public void ContinueGame()
    {
        if (gotoLevel.IsTurnOn)
        {
            return;
        }

        string curLv = UserData.CurrentLevel;

        // A save stopped on an ending level resumes at RocketTopLevel on the first playthrough and
        // at EndingTruth otherwise. Any other level resumes unchanged.
        switch (curLv)
        {
            //第一次需要从逃生室开始
            case Config.EndingLevel1:
            case Config.EndingLevel2:
            case Config.EndingTruth:
                {
                    if (UserData.CurPlayingType == TwicePlayType.first)
                    {
                        curLv = Config.RocketTopLevel;
                    }
                    else
                    {
                        curLv = Config.EndingTruth;
                    }
                }
                break;
        }

        gotoLevel.level = curLv;
        gotoLevel.TurnOn();
    }

    void LateUpdate()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        UpdateNGUIAnchors();
    }

    [ContextMenu("UpdateNGUIAnchors")]
    private void UpdateNGUIAnchors()
    {
        // worldAnchors and nguiAnchors are paired by index, so nguiAnchors needs at least as many
        // entries.
        for (int i = 0; i < worldAnchors.Length; i++)
        {
            NGUIBoneFollow(worldAnchors[i], nguiAnchors[i]);
        }
    }

    private void NGUIBoneFollow(Transform worldAnchor, Transform nguiAnchor)
    {
        nguiAnchor.position = EgoTool.WorldToNGUIPosition(worldAnchor.position);
    }

}
