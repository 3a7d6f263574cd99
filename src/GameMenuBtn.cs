/*
 * A menu button that moves between a closed position (tweenPos.from) and the open position stored
 * by Init. Its position and scale tweens share one delay. Without a tween it jumps straight to
 * either end.
 */
using UnityEngine;

public class GameMenuBtn : BaseObject {

    public TweenPosition tweenPos;
    public TweenScale tweenScale;
    public UIPlayTween playTween;

    public void Init(Vector3 curPos) {
        tweenPos.to = curPos;
    }

    public void SetDelay(float delay) {
        tweenPos.delay = delay;
        tweenScale.delay = delay;
    }


    public void Show(bool useTween) {
        if (useTween) {
            playTween.Play(true);
        } else {
            transform.localPosition = tweenPos.to;
        }
    }

    public void Close(bool useTween) {
        if (useTween) {
            playTween.Play(false);
        } else {
            transform.localPosition = tweenPos.from;
        }
    }
}
