/*
 * Base for one inspector-configured tween. Init looks up a named curve in Data.Curves. Begin takes
 * the in or out duration from the same entry. Each Update turns elapsed UI time into a curve value
 * that subclasses apply in UpdateTween. Init must run before Begin, and the owner must call Update
 * every frame, as TweenableElement does.
 */
using UnityEngine;
using System;

[Serializable]
public class UITweener
{
    public bool isUsed;

    /// <summary>
    /// Limits how many times Begin can start this tween.
    /// </summary>
    public bool isInitialOnly;

    #region GENERAL CURVE PARAMETERS
    [Header("Curve Parameters")]
    [SerializeField]
    protected string animationCurveID = "ButtonTween";

    [SerializeField]
    protected string animationCurveName = "Translate";

    #endregion

    /// <summary>
    /// Inverts the direction passed to Begin, so this tween plays backward when its element plays
    /// forward.
    /// </summary>
    [SerializeField]
    protected bool flipReverse;

    [HideInInspector]
    public RectTransform target;

    protected bool initialised;

    [HideInInspector]
    public bool isTweening;

    [HideInInspector]
    public bool isReverse;

    protected AnimationCurve curve;

    [Tooltip("Ensure your curve is setup to loop or ping-pong at each end")]
    public bool loops;

    [HideInInspector]
    public float delay;

    [HideInInspector]
    public float duration;

    protected float beginTime;

    protected float timer;

    /// <summary>
    /// Curve output for the current frame, read by subclasses in UpdateTween. It is forced to 1 on
    /// the final frame.
    /// </summary>
    protected float curveEval;

    protected float delayTimer;

    protected bool isActive = true;
    protected int activations = 0;

    public virtual void Init(RectTransform _target)
    {
        target = _target;
        curve = Data.Curves[animationCurveID].GetCurve(animationCurveName);
        initialised = true;
    }

    public virtual void Begin( float _delay = 0, bool reverse = false)
    {
        if (isInitialOnly)
        {
            // activations starts at 0 and counts each accepted Begin. Three Begins run; the fourth
            // and later mark the tween inactive and leave isTweening unset.
            if (activations > 2)
            {
                isActive = false;
                return;
            }
            else
            {
                isActive = true;
                activations ++;
            }
        }

        if (flipReverse)
        {
            reverse = !reverse;
        }

        isReverse = reverse;
        // Reverse plays use the curve entry's outDuration and forward plays use its inDuration.
        duration = isReverse ? Data.Curves[animationCurveID].outDuration : Data.Curves[animationCurveID].inDuration;

        // Reverse plays wait a fifth of the delay, so 0.5 s becomes 0.1 s.
        delay = isReverse ? _delay * 0.2f : _delay;

        isTweening = true;
        beginTime = Time.time;

        timer = 0;
        delayTimer = 0;
    }

    public void Update()
    {
        // The comparison is strict, so even with zero delay the first Update after Begin applies
        // nothing. delayTimer passes the delay only after at least one increment.
        if(isTweening && delayTimer > delay)
        {
            // if we've run the curve's duration and we aren't supposed to loop
            if (timer >= duration && ! loops)
            {
                // The last frame snaps to curve value 1, so the end state is exact however far
                // timer overshot duration.
                curveEval = 1;
                UpdateTween();
                Stop();
            }
            else
            {
                // For looping tweens timer / duration grows past 1, so the curve's own wrap mode
                // decides the value.
                curveEval = this.curve.Evaluate(timer / duration);
                UpdateTween();
            }

            //NOTE: UITime is frozen when time = 0; caution if using UI tweeners in game UI
            timer += Timers.UIDT;
            
        }

        delayTimer += Timers.UIDT;
    }

    public virtual void Stop(bool doReset = false)
    {
        isTweening = false;
        if(doReset)
        {
            ResetTween();
        }
    }

    protected virtual void UpdateTween()
    {

    }

    public virtual void ResetTween()
    {

    }
}
