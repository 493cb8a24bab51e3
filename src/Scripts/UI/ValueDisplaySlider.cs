/*
 * Slider that writes its value into a Text whenever the value changes, as a whole number or with
 * two decimals (0.5 becomes "0.50"). Nothing is written before the first change, or when
 * valueDisplay is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValueDisplaySlider : Slider 
{
	[SerializeField]
	private Text valueDisplay;

	protected override void Awake()
	{
		base.Awake();
		onValueChanged.AddListener(DisplayValueChanged);
	}

	private void DisplayValueChanged(float val)
	{
		if (valueDisplay == null) return;

		if (wholeNumbers)
			valueDisplay.text = val.ToString("0");
		else
			valueDisplay.text = val.ToString("0.00");
	}
}
