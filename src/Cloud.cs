/*
 * Drifting cloud sprite driven by a position tween, which can start at a random point along its
 * path with a random speed.
 */
using UnityEngine;

public class Cloud : BaseObject
{
    public SpriteRenderer spRender;
    public TweenPosition tweener;

    public float durationMin = 1.0f;
    public float durationMax = 5.0f;

    public void RandomShow()
    {
        // Keeps the tween's x endpoints but pins y and z to the cloud's current local position, so
        // it only slides horizontally.
        Vector3 f = tweener.from;
        tweener.from = new Vector3(f.x, transform.localPosition.y, transform.localPosition.z);
        Vector3 t = tweener.to;
        tweener.to = new Vector3(t.x, transform.localPosition.y, transform.localPosition.z);
        // A random tween factor starts the cloud partway along its path, so clouds are not in
        // step.
        tweener.tweenFactor = Random.Range(0.0f, 1.0f);

        RandomSpeed();
    }

    public void ChangeCloud(Sprite sp)
    {
        spRender.sprite = sp;
    }

    private void RandomSpeed()
    {
        tweener.duration = Random.Range(durationMin, durationMax);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        CancelInvoke();
    }
}
