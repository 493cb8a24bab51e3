/*
 * Scales the target's x and/or y along a curve between scaleFrom and scaleTo, keeping the other
 * axes as found at Begin. For screen transitions the two ends are swapped at Init, and the
 * starting scale depends on TweenableElement.screenBackDirection.
 */
using UnityEngine;
using System;

[Serializable]
public class UITweener_Scale : UITweener
{
    #region SCALE PARAMETERS
    [SerializeField]
    [Header("Scale Parameters")]
    protected float scaleFrom = 2;

    [SerializeField]
    protected float scaleTo = 1;

    [SerializeField]
    protected bool scaleX = true;

    [SerializeField]
    protected bool scaleY = true;

    [SerializeField]
    bool isScreenTransition = true;
    #endregion

    float scaleOffset;

    float tweenScale;
    float tweenOffset;

    Vector3 tempScale;

    public override void Init(RectTransform _target)
    {
        base.Init(_target);

        // With the defaults 2 and 1, this swap gives scaleFrom 1, scaleTo 2 and scaleOffset 1.
        // Init must run only once, because a second call would swap the ends back.
        if (isScreenTransition)
        {
            tweenScale = scaleFrom;
            scaleFrom = scaleTo;
            scaleTo = tweenScale;
        }

        scaleOffset = scaleTo - scaleFrom;
    }

    public override void Begin(float _delay = 0, bool reverse = false)
    {
        base.Begin(_delay, reverse);
        if (! isActive)
        {
            return;
        }

        if (!isScreenTransition)
        {
            // Without screen transition no swap happens, so the defaults play from 2 to 1 forward
            // and from 1 back to 2 in reverse.
            tweenScale = isReverse ? scaleFrom + scaleOffset : scaleFrom;
            tweenOffset = isReverse ? -scaleOffset : scaleOffset;
        }
        else if (TweenableElement.screenBackDirection)
        {
            tweenScale = isReverse ? scaleFrom : scaleFrom + scaleOffset;
            tweenOffset = -scaleOffset;
        }
        else
        {
            // With the defaults, forward navigation grows an entering element from 0 to 1 and an
            // exiting one from 1 to 2. Back navigation, in the branch above, shrinks an entering
            // element from 2 to 1 and an exiting one from 1 to 0.
            tweenScale = isReverse ? scaleFrom : scaleFrom - scaleOffset;
            tweenOffset = scaleOffset;
        }

        // Starting from the current scale keeps any axis that is not tweened, including z.
        tempScale = target.localScale;

        if (scaleX)
        {
            tempScale.x = tweenScale;
        }
        if (scaleY)
        {
            tempScale.y = tweenScale;
        }

        target.localScale = tempScale;
    }

    protected override void UpdateTween()
    {
        if (scaleX)
        {
            tempScale.x = tweenScale + tweenOffset * curveEval;
        }
        if (scaleY)
        {
            tempScale.y = tweenScale + tweenOffset * curveEval;
        }

        target.localScale = tempScale;
    }

    public override void Stop(bool doReset = false)
    {
        base.Stop(doReset);
    }
}
