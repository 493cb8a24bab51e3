/*
 * A ShrinkButton whose targetImage empties each time it is enabled and then refills by fillRate
 * times Timers.UIDT per frame until full; with a UIDT of 0.02 and fillRate 1, that is 50 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillShrinkButton : ShrinkButton
{
	public Image targetImage;

	public float fillRate = 1f;

	protected override void OnEnable()
	{
		base.OnEnable();
		targetImage.fillAmount = 0f;
	}

	protected override void Update()
	{
		base.Update();
		if (targetImage.fillAmount < 1f)
		{
			targetImage.fillAmount = Mathf.MoveTowards(targetImage.fillAmount, 1f, Timers.UIDT * fillRate);
		}
	}
}
