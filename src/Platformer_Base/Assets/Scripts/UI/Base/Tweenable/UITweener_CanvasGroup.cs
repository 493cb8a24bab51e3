/*
 * Fades the target's CanvasGroup alpha from alphaFrom to alphaTo when played forward, and back
 * when reversed. Without a CanvasGroup it warns at Init and does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class UITweener_CanvasGroup : UITweener
{
    [Header("Canvas Group Parameters")]
    [SerializeField]
    protected float alphaFrom;

    [SerializeField]
    protected float alphaTo = 1;

    protected CanvasGroup canvasGroup;

    public override void Init(RectTransform _target)
    {
        base.Init(_target);

        canvasGroup = target.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            Debug.LogWarning(target.name + " does not have a canvas group attached for tweening!");
        }
    }

    public override void Begin(float _delay = 0, bool reverse = false)
    {
        if (canvasGroup == null)
        {
            // Returning before base.Begin leaves isTweening false, so the owning element treats
            // this tween as already finished.
            return;
        }

        base.Begin(_delay, reverse);
        if (! isActive)
        {
            return;
        }

        if (isReverse)
        {
            canvasGroup.alpha = alphaTo;
        }
        else
        {
            canvasGroup.alpha = alphaFrom;
        }
    }

    protected override void UpdateTween()
    {
        if (canvasGroup == null)
        {
            return;
        }

        if (isReverse)
        {
            float diff = alphaFrom - alphaTo;
            // Reverse runs from alphaTo toward alphaFrom. With 0 and 1, a curve value of 0.25
            // gives alpha 0.75.
            canvasGroup.alpha = alphaTo + curveEval * diff;
        }
        else
        {
            float diff = alphaTo - alphaFrom;
            canvasGroup.alpha = alphaFrom + curveEval * diff;
        }
    }
}
