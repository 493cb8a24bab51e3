/*
 * Animates a countdown with two alternating texts: the new digit fades and scales in on one text
 * while the previous digit fades out on the other, driven by curves over each second. The caller
 * passes the time left on each call, and whole-number changes are detected by comparing against
 * the last call.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UnpauseTimer : MonoBehaviour 
{
	[SerializeField] private Image panel = null;
	[SerializeField] private TextMeshProUGUI timer1 = null;
	[SerializeField] private TextMeshProUGUI timer2 = null;

	private float lastTime = 0.0f;
	private int timeVal = 99;
	private float timerNorm = 0.0f;

	private bool isEven;
	private bool panelFadeIn = false;

	private float scale;
	private Color col;

	private void OnEnable()
	{
		// 99 forces the first call to recompute the digit.
		timeVal = 99;
		col = timer1.color;
	}

	public void UpdatePauseTimer(float timeRemaining)
	{
		if (timeRemaining < 0.0f)
			return;

		// Recomputes on a restart, when the time went up, or once the time drops below the current
		// digit minus one. For example, 2.4 seconds left gives timeVal 3.
		if (timeRemaining > lastTime || timeRemaining < timeVal - 1.0f)
		{
			timeVal = Mathf.FloorToInt(timeRemaining) + 1;
			isEven = timeVal % 2 == 0;

			if (timeVal == 3)
			{
				timer1.text = "3";
				timer2.text = string.Empty;

				panelFadeIn = true;
			}
			else
			{
				// Even digits come in on timer2 and odd digits on timer1, with the other text
				// showing the previous digit. For 2, timer1 shows "3" and timer2 shows "2"; for 1,
				// timer1 shows "1" and timer2 shows "2".
				timer1.text = (isEven ? (timeVal + 1) : (timeVal)).ToString();
				timer2.text = (isEven ? (timeVal) : (timeVal + 1)).ToString();

				panelFadeIn = false;
			}
		}

		// Runs from 0 to 1 through each second, e.g. 2.75 seconds left gives 0.25.
		timerNorm = 1.0f - (timeRemaining % 1.0f);

		col.a = Data.Curves.UnpauseTimer.GetCurve("AlphaIn").Evaluate(timerNorm / Data.Curves.UnpauseTimer.inDuration);
		(isEven ? timer2 : timer1).color = col;

		col.a = Data.Curves.UnpauseTimer.GetCurve("AlphaOut").Evaluate(timerNorm / Data.Curves.UnpauseTimer.outDuration);
		(isEven ? timer1 : timer2).color = col;


		scale = 1.0f + Data.Curves.UnpauseTimer.GetCurve("ScaleIn").Evaluate(timerNorm / Data.Curves.UnpauseTimer.inDuration);
		(isEven ? timer2 : timer1).transform.localScale = Vector3.one * scale;

		scale = Data.Curves.UnpauseTimer.GetCurve("ScaleOut").Evaluate(timerNorm / Data.Curves.UnpauseTimer.outDuration);
		(isEven ? timer1 : timer2).transform.localScale = Vector3.one * scale;


		lastTime = timeRemaining;


		// The panel only fades in during the first digit, to half the incoming text's alpha.
		if (panelFadeIn)
		{
			Color pCol = panel.color;
			pCol.a = (isEven ? timer2 : timer1).color.a * 0.5f;
			panel.color = pCol;
		}
	}
}
