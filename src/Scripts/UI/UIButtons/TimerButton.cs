/*
 * ShrinkButton whose fill image drains from 1 to 0 over countDownTime seconds after each enable.
 * It calls timeoutCallback once when the fill empties, unless StopTimer halts it first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerButton : ShrinkButton
{
	public delegate void TimeoutCallback();
	public TimeoutCallback timeoutCallback;

	public Image fillImage;
	public float countDownTime = 5.0f;

	private float startTime;
	private bool filling = true;

	protected override void OnEnable()
	{
		base.OnEnable();

		fillImage.fillAmount = 1.0f;
		startTime = Time.time;
		filling = true;

		SetInteractable(true);
	}

	public void StopTimer()
	{
		filling = false;
		SetInteractable(false);
	}

	protected override void Update()
	{
		base.Update();

		if (filling)
		{
			// Fraction of time left, e.g. 2 seconds into a 5 second countdown gives 0.6.
			float fact = 1.0f - ((Time.time - startTime) / countDownTime);
			fillImage.fillAmount = fact;

			if (fact <= 0.0f)
			{
				// Cleared before the callback so that it fires only once per enable.
				filling = false;

				if (timeoutCallback != null)
					timeoutCallback();
			}
		}
	}
}
