/*
 * Chooses which skeleton the girl uses from a scene-entry counter kept in CacheData, then counts
 * the visit. A click starts her talk animation and unlocks the game that matches the shown
 * skeleton.
 */
using UnityEngine;
using Spine.Unity;


public class GirlControlD7 : BaseObject {

    public SkeletonAnimation skAnim;
    public SkeletonDataAsset[] datas;
    public DialogTrigger dialogTrigger;

    const int changeCount = 10;

    int showIndex = 0;

    override protected void OnAwake()
    {
        base.OnAwake();

        int count = CacheData.d7EnterCount;
        // With 3 skeletons: count 10 gives 10/10 = 1, and 1 % 2 + 1 = 2. Count 20 gives 1, and
        // count 15 gives 0 because 15 % 10 is not 0.
        int div = count % changeCount;
        showIndex = count / changeCount;
        showIndex = (showIndex) % (datas.Length - 1) + 1;
        // The default skeleton shows on the first entry and on any entry that is not a multiple of
        // changeCount.
        if(div != 0 || count == 0)
        {
            showIndex = 0;
        }
        else
        {
            if(showIndex > datas.Length -1)
            {
                showIndex = 0;
            }
        }
        skAnim.skeletonDataAsset = datas[showIndex];
        skAnim.Initialize(true);

        // Incremented after choosing, so the very first entry sees 0.
        CacheData.d7EnterCount++;
    }

    public void ClickGril()
    {
        // Ignores the click while a dialog is already on and the trigger does not allow repeated
        // starts.
        if (!dialogTrigger.animTrigger.multiTurnOn
            && dialogTrigger.IsTurnOn)
        {
            return;
        }

        dialogTrigger.StartTalkAnim();

        GameId gid = GameId.GAME_NONE;
        // Skeleton index 0, 1 or 2 selects the game to unlock. Any other index unlocks nothing.
        switch(showIndex)
        {
            case 0:
                gid = GameId.Talk_D7Girl;
                break;
            case 1:
                gid = GameId.FoundLittleTriangle;
                break;
            case 2:
                gid = GameId.FoundPumpkin;
                break;
        }

        if (gid != GameId.GAME_NONE && !UserData.GameIsUnLock(gid))
        {
            UserData.UnlockGame(gid);
        }
    }
}
