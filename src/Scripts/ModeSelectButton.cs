/*
 * A ShrinkButton whose fillImage resets to empty on enable and, after the pointer is released,
 * fills toward full by fillSpeed times Timers.UIDT per frame until the button is disabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectButton : ShrinkButton
{
	public Image fillImage;

	private bool clicked;

	public float fillSpeed = 5f;

	protected override void OnEnable()
	{
		base.OnEnable();
		clicked = false;
		fillImage.fillAmount = 0f;
	}

	protected override void Update()
	{
		base.Update();
		if (clicked)
		{
			fillImage.fillAmount = Mathf.MoveTowards(fillImage.fillAmount, 1f, Timers.UIDT * fillSpeed);
		}
	}

	public override void OnPointerUp()
	{
		base.OnPointerUp();
		clicked = true;
	}
}
