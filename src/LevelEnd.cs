/*
 * Ending sequence. On start it hides the credits and plays the start animation. RocketFlyFinish
 * shows three dialog labels and scrolls them. CreditFinishOnce hides them and schedules the
 * landing animation after a random 60 to 180 seconds, and EggAnimFinish unlocks an achievement.
 */
using UnityEngine;

public class LevelEnd : BaseObject
{
    public SKAnimTrigger startAnimTrigger;
    public SKAnimTrigger landAnimTrigger;

    public TweenPosition contentTween;
    public GameObject contentTarget;
    public SceneLabel contentLabel1;
    public SceneLabel contentLabel2;
    public SceneLabel contentLabel3;

    public float tweenSpeed = 100;

    Vector3 fromPos;

    protected override void OnStart()
    {
        base.OnStart();
        // The start position is read before the content is hidden and reused as the scroll origin.
        fromPos = contentTween.transform.localPosition;
        CloseContent();

        startAnimTrigger.TurnOn();
    }

    public void RocketFlyFinish()
    {
        ShowContent();
    }

    public void CreditFinishOnce()
    {
        CloseContent();

        float time = Random.Range(60f, 180f);
        Invoke("ShowEasterEgg", time);
    }

    void ShowEasterEgg()
    {
        landAnimTrigger.TurnOn();
    }

    public void EggAnimFinish()
    {
        AchievementManager.GetInstance().UnlockAchievement(AchievementId.EndShipFlyOut);
    }

    void CloseContent()
    {
        this.contentTarget.SetActive(false);
    }

    [ContextMenu("UpdateContent")]
    void ShowContent()
    {
        contentTarget.SetActive(true);
        contentLabel1.ChangeDialog(DialogId.Ending_Content1);
        contentLabel2.ChangeDialog(DialogId.Ending_Content2);
        contentLabel3.ChangeDialog(DialogId.Ending_Content3);

        // Text is processed first so label heights match the new dialog.
        this.contentLabel1.label.ProcessText();
        this.contentLabel2.label.ProcessText();
        this.contentLabel3.label.ProcessText();

        float height =
            this.contentLabel1.label.height +
            this.contentLabel2.label.height +
            this.contentLabel3.label.height + 80;

        Vector3 toPos = fromPos;
        // Target y is the total label height plus 80, and duration keeps speed constant. Example:
        // heights 200, 300 and 120 give y 700 and, at speed 100, 7 seconds.
        toPos.y = height;

        contentTween.from = fromPos;
        contentTween.to = toPos;
        contentTween.duration = Mathf.Abs(height / tweenSpeed);
        contentTween.enabled = true;
    }
}
