/*
 * Button that animates its target transform. When enabled it can slide and scale in from an offset
 * after a delay; it squashes to pressedScale while pressed and eases back on release; it can pulse
 * while idle; and it fades a CanvasGroup in or out. Update runs one branch per frame, in priority
 * order: tween-in, tween-out, then idle. During tween-in the button is not interactable, and it
 * becomes interactable again once position and scale settle within 0.01 of their rest values.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShrinkButton : UIButton
{
	public RectTransform targetTransform;

	[Header("On Enable Tween")]
	[SerializeField] protected float enabledScale = 1.0f;
	[SerializeField] protected float enabledScaleSpeed = 10.0f;
	[SerializeField] protected Vector2 enabledOffset = Vector2.zero;
	[SerializeField] protected float enabledMoveSpeed = 1.0f;
	public bool tweenOnEnable = false;

	[SerializeField] protected float enabledTweenDelay = 0.0f;

	[SerializeField, Header("Fade In")] 
	protected bool doFadeIn = false;
	[SerializeField] protected float fadeInRate = 2.0f;
	[SerializeField] protected float fadeOutRate = 4.0f;

	[SerializeField, Header("Press Tween")] protected float pressedScale = 0.75f;
	[SerializeField] protected float scaleSpeed = 5.0f;
	protected float scaleVelocity;

	protected Vector2 startPos;
	protected Vector2 moveVelocity;

	[Header("Pulse")]
	public bool doPulse = false;
	public float length = 0.1f;
	public float amplitude = 0.5f;


	[SerializeField] protected bool tweeningOut = false;
	[SerializeField, Header("Debug")] protected bool tweeningIn = true;
	[SerializeField] protected float enableTime = 0.0f;

	protected CanvasGroup targetCG;

	protected override void Awake()
	{
		base.Awake();
		targetCG = targetTransform.GetComponent<CanvasGroup>();

		// The rest position is captured once in Awake, before the first OnEnable moves the target
		// by enabledOffset.
		startPos = targetTransform.anchoredPosition;
	}

	protected virtual void OnEnable()
	{
		tweeningOut = false;

		targetTransform.anchoredPosition = startPos + enabledOffset;
		targetTransform.localScale = Vector3.one * enabledScale;

		if (tweenOnEnable)
		{
			tweeningIn = true;
			enableTime = Time.time;
			button.interactable = false;

			if (doFadeIn)
			{
				targetCG.alpha = 0.0f;
			}
		}
		else
		{
			tweeningIn = false;
		}
	}

	protected virtual void Update()
	{
		if (tweeningIn)
		{
			// Returning here also skips the alpha fade at the end, so a faded-in button stays at
			// alpha 0 until the delay passes.
			if (Time.time - enableTime < enabledTweenDelay)
			{
				return;
			}
			else if (Vector2.Distance(targetTransform.anchoredPosition, startPos) < 0.01f &&
				Vector3.Distance(targetTransform.localScale, Vector3.one) < 0.01f)
			{
				// Snaps to the exact rest values, since SmoothDamp only approaches its target.
				targetTransform.anchoredPosition = startPos;
				targetTransform.localScale = Vector3.one;

				tweeningIn = false;
				
				if (button != null)
					button.interactable = true;

				return;
			}
			else
			{
				// Smoothing time is Timers.UIDT times the speed field, so a larger
				// enabledMoveSpeed or enabledScaleSpeed makes the motion slower.
				targetTransform.anchoredPosition = Vector2.SmoothDamp(targetTransform.anchoredPosition,
					startPos, ref moveVelocity, Timers.UIDT * enabledMoveSpeed);

				targetTransform.localScale = Vector3.one * Mathf.SmoothDamp(targetTransform.localScale.x,
					1f, ref scaleVelocity, Timers.UIDT * enabledScaleSpeed);
			}
		}
		else if (tweeningOut)
		{
			// Moving out only happens for buttons that tweened in. The scale is left as it is, and
			// the alpha fade below still runs.
			if (tweenOnEnable)
			{
				if (Time.time - enableTime < enabledTweenDelay)
				{
					return;
				}

				targetTransform.anchoredPosition = Vector2.SmoothDamp(targetTransform.anchoredPosition,
					startPos + enabledOffset, ref moveVelocity, Timers.UIDT * enabledMoveSpeed);
			}
		}
		else if (!pointerDown)
		{
			targetTransform.localScale = Vector3.one * Mathf.SmoothDamp(targetTransform.localScale.x, 1.0f,
				ref scaleVelocity, Timers.UIDT * scaleSpeed);

			// Overrides the eased scale with 1 plus a PingPong of unscaled time. With amplitude
			// 0.5 and length 0.1, the scale rises from 1 to 1.1 over 0.2 seconds and falls back.
			if (doPulse)
			{
				targetTransform.localScale = Vector3.one + Vector3.one * Mathf.PingPong(Time.unscaledTime * amplitude, length);
            }
		}


		// Fades toward opaque whenever the button is not tweening out, even with doFadeIn off, so
		// this runs for any target that has a CanvasGroup.
		if (targetCG != null)
		{
			if (!tweeningOut)
			{
				targetCG.alpha = Mathf.Lerp(targetCG.alpha, 1.0f, Timers.UIDT * fadeInRate);
			}
			else
			{
				targetCG.alpha = Mathf.Lerp(targetCG.alpha, 0.0f, Timers.UIDT * fadeOutRate);
			}
		}
	}

	/// <summary>
	/// Resetting enableTime makes the tween-out wait enabledTweenDelay, just as the tween-in does.
	/// </summary>
	public void BeginTweenOut()
	{
		enableTime = Time.time;
		tweeningOut = true;
	}

	#region Clickable

	/// <summary>
	/// Ignored while the Button is not interactable, which includes the tween-in. Otherwise the
	/// scale snaps down, and the idle branch eases it back after pointerDown clears.
	/// </summary>
	public override void OnPointerDown()
	{
		if (!button.interactable) return;

		base.OnPointerDown();
		targetTransform.localScale = Vector3.one * pressedScale;
	}
	#endregion
}
