/*
 * Slides the target's anchoredPosition by an offset along a curve. With isScreenTransition off it
 * moves between the start position and start plus offset. With it on, the offset is derived once
 * from the element's place in its parent screen. The side it moves from then depends on
 * TweenableElement.screenBackDirection, so elements enter from one side and leave toward the
 * other.
 */
using UnityEngine;
using System;

[Serializable]
public class UITweener_Position : UITweener
{
    #region POSITION PARAMETERS
    [Header("Position Tween Parameters")]
    protected Vector2 originalPosition = Vector3.zero;

    [SerializeField]
    protected Vector2 offset = Vector3.zero;

    [SerializeField]
    bool isScreenTransition = true;

    #endregion

    protected Vector2 tweenPos;
    protected Vector2 tweenOffset;

    private bool autoOffsetCalculated = false;

    public override void Init(RectTransform _target)
    {
        base.Init(_target);

        originalPosition = target.anchoredPosition;
    }

    public override void Begin(float _delay = 0, bool reverse = false)
    {
        base.Begin(_delay, reverse);
        if (! isActive)
        {
           return;
        }

        if (isScreenTransition)
        {
            if (!autoOffsetCalculated)
            {
                if (target == null)
                {
                    return;
                }
                UIScreenBase parentScreen = target.GetComponentInParent<UIScreenBase>();
                if (parentScreen == null)
                {
                    return;
                }

                originalPosition = target.anchoredPosition;
                // The offset is a tenth of the element's position in the screen's local space, so
                // elements farther from the screen centre travel farther. An element at (400,
                // -200) gets (40, -20).
                offset = parentScreen.transform.InverseTransformPoint(target.transform.position) * 0.1f;

                autoOffsetCalculated = true;
            }
        }

        if (!isScreenTransition)
        {
            // Without screen transition, forward play moves from the original position to original
            // + offset, and reverse play moves back.
            tweenPos = isReverse ? originalPosition + offset : originalPosition;
            tweenOffset = isReverse ? -offset : offset;
        }
        else if (TweenableElement.screenBackDirection)
        {
            // Back navigation: forward play comes in from original + offset to original, and
            // reverse play leaves from original to original - offset.
            tweenPos = isReverse ? originalPosition : originalPosition + offset;
            tweenOffset = -offset;
        }
        else
        {
            // Forward navigation mirrors this: forward play arrives from original - offset, and
            // reverse play leaves toward original + offset.
            tweenPos = isReverse ? originalPosition : originalPosition - offset;
            tweenOffset = offset;
        }

        target.anchoredPosition = tweenPos;
    }

    protected override void UpdateTween()
    {
        target.anchoredPosition = tweenPos + tweenOffset * curveEval;
    }

    public override void ResetTween()
    {
        if (!initialised)
        {
            return;
        }
        target.anchoredPosition = originalPosition;
    }
}
