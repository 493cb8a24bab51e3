/*
 * Button that works with a PulseButton on the same object: it pauses the pulse while pressed and
 * eases the scale toward downScale, then restores the pulse on release or exit. Without a
 * PulseButton, the press handlers only update pointerDown and Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweenButton : UIButton 
{
	[SerializeField]
	private bool doPulse = false;

	[SerializeField]
	private float downScale = 0.9f;

	protected PulseButton pulse;

	private float scaleVelocity;

	protected override void Awake()
	{
		base.Awake();
		pulse = GetComponent<PulseButton>();
	}


	private void Update()
	{
		if (pulse == null) return;

		// This code writes the scale only while the pulse is disabled. A Lerp factor of
		// Timers.UIDT * 20 closes a share of the remaining gap each frame.
		if (!pulse.enabled)
		{
			if (pointerDown)
			{
				pulse.transform.localScale = Vector3.one * Mathf.Lerp(pulse.transform.localScale.x, downScale, Timers.UIDT * 20.0f);
			}
			else
			{
				pulse.transform.localScale = Vector3.one * Mathf.Lerp(pulse.transform.localScale.x, 1.0f, Timers.UIDT * 20.0f);
			}
		}
	}

	#region Clickable

	public override void OnPointerDown()
	{
		base.OnPointerDown();
		if (pulse == null) return;

		pulse.enabled = false;
	}

	public override void OnPointerExit()
	{
		base.OnPointerExit();
		if (pulse == null) return;

		pulse.enabled = true;
	}

	public override void OnPointerUp()
	{
		base.OnPointerUp();
		if (pulse == null) return;

		pulse.enabled = true;
	}
	#endregion
}
