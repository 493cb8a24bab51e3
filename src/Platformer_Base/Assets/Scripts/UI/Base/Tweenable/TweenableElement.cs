/*
 * Runs an element's position, scale and canvas-group tweens as one unit. BeginTween stops running
 * tweens, rebuilds the list from those marked as used, and starts each with the element's delay
 * and direction. Update then advances them every frame until all report finished, fires
 * finishCallback and can deactivate the object. The static screenBackDirection flag is read by the
 * position and scale tweeners and shared by all elements.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenableElement : MonoBehaviour
{
    #region STATIC VARIABLES
    //Stores whether the current menu is going forward(default) or back (tweens will flip)
    public static bool screenBackDirection = false;
    #endregion

    [Header("General")]
    public RectTransform target;

    public bool isTweening;

    /// <summary>
    /// When set, the element plays forward each time its object is enabled.
    /// </summary>
    public bool playOnEnable = true;

    /// <summary>
    /// Read by UIScreenBase, which plays only elements with this flag in reverse when their screen
    /// closes.
    /// </summary>
    public bool playOnScreenTransition = true;

    public bool disableWhenFinished;

    public float delay;

    #region TWEENERS
    [Header("Tweeners")]
    public UITweener_Position tweenPosition;

    [Space(10f)]
    public UITweener_Scale tweenScale;

    [Space(10f)]
    public UITweener_CanvasGroup tweenCanvasGroup;
    #endregion

    /// <summary>
    /// Holds only the tweeners whose isUsed is set. It is rebuilt on every BeginTween so changes to
    /// isUsed take effect.
    /// </summary>
    protected List<UITweener> tweens;

    public delegate void TweenFinishedCallback();
    public TweenFinishedCallback finishCallback;

    protected virtual void Awake()
    {
        if (target == null)
        {
            target = GetComponent<RectTransform>();
        }

        tweens = new List<UITweener>();
        RefreshUsedTweens();

        // All three tweeners are initialised even when unused, so each resolves its curve and
        // captures its target.
        tweenPosition.Init(target);
        tweenScale.Init(target);
        tweenCanvasGroup.Init(target);
    }

    protected virtual void OnEnable()
    {
        if (playOnEnable)
        {
            BeginTween();
        }
    }

    protected virtual void RefreshUsedTweens()
    {
        tweens = new List<UITweener>();
        if (tweenPosition.isUsed)
        {
            tweens.Add(tweenPosition);
        }
        if (tweenScale.isUsed)
        {
            tweens.Add(tweenScale);
        }
        if (tweenCanvasGroup.isUsed)
        {
            tweens.Add(tweenCanvasGroup);
        }
    }

    public void BeginTween(bool reverse = false)
    {
        // Stopping first works on the previous list, so tweeners just removed from use are still
        // halted.
        StopTween();
        RefreshUsedTweens();

        // With no used tweeners the element finishes at once without invoking finishCallback.
        if (tweens.Count == 0)
        {
            isTweening = false;
            return;
        }

        foreach (UITweener tween in tweens)
        {
            tween.Begin(delay, reverse);
        }

        // This is set even if some tweeners declined to start, such as an exhausted isInitialOnly
        // tweener or one missing its canvas group. Those report not tweening, so the next Update
        // can count the run as finished.
        isTweening = true;
    }

    public void StopTween()
    {
        foreach (UITweener tween in tweens)
        {
            tween.Stop();
        }
        isTweening = false;
    }

    protected virtual void Update()
    {
        if (isTweening)
        {
            // The element finishes only when every used tweener has stopped, so a looping tweener
            // keeps it running.
            bool finished = true;

            foreach (UITweener tween in tweens)
            {
                tween.Update();
                if (tween.isTweening)
                {
                    finished = false;
                }
            }

            if (finished)
            {
                // Cleared before the callback so each run fires it once.
                isTweening = false;
                if (finishCallback != null)
                {
                    finishCallback();
                }
                if(disableWhenFinished)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
