/*
 * Slides a footer panel between its laid-out position and a position one footer height below it,
 * easing each frame toward whichever one visible selects. Showing the footer refreshes the coin
 * count and, optionally, an extra-info block with completed and perfect level counts. SetHeight
 * resizes the footer through the singleton and moves the hidden target to match.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FooterBar : MonoSingleton<FooterBar>
{
	private RectTransform rTransform;

	[SerializeField]
	protected CanvasGroup canvasGroup;

	[SerializeField]
	protected RectTransform footerTransform;

	[SerializeField]
	[Header("Root Objects")]
	private GameObject extraInfoRoot;

	[Header("Counter Text Objects")]
	[SerializeField]
	private TextMeshProUGUI completedLevelText;

	[SerializeField]
	private TextMeshProUGUI perfectLevelText;

	[SerializeField]
	private TextMeshProUGUI coinText;

	public TweenableElement animatedDiamond;

	public bool visible;

	private float footerHeight;

	[SerializeField]
	private Vector3 visiblePos;

	[SerializeField]
	private Vector3 hiddenPos;

	public float visibleSpeed = 50f;

	protected override void Awake()
	{
		base.Awake();
		rTransform = GetComponent<RectTransform>();
		rTransform.offsetMax = Vector2.zero;
		rTransform.offsetMin = Vector2.zero;
		// Height comes from the rect's extent, and the panel starts hidden, exactly one height
		// below its laid-out position.
		footerHeight = footerTransform.rect.yMax - footerTransform.rect.yMin;
		visiblePos = footerTransform.anchoredPosition;
		hiddenPos = visiblePos;
		hiddenPos.y -= footerHeight;
		footerTransform.anchoredPosition = hiddenPos;
	}

	private void Update()
	{
		if (visible)
		{
			// At 60 fps with visibleSpeed 50 the factor is about 0.83, so most of the gap closes
			// each frame; Vector3.Lerp clamps factors above 1, which makes the panel snap.
			footerTransform.anchoredPosition = Vector3.Lerp(footerTransform.anchoredPosition, visiblePos, Timers.UIDT * visibleSpeed);
		}
		else
		{
			footerTransform.anchoredPosition = Vector3.Lerp(footerTransform.anchoredPosition, hiddenPos, Timers.UIDT * visibleSpeed);
		}
	}

	public void ToggleFooterBar(bool value, bool showExtraInfo = false)
	{
		visible = value;
		if (value)
		{
			RefreshCoinCount();
			ToggleExtraInfo(showExtraInfo);
		}
	}

	public void RefreshCoinCount(bool force = false)
	{
		if (force)
		{
			coinText.text = string.Empty;
		}

		coinText.text = GameSettings.CoinsCollected.ToString();
	}

	public void FlashCoinIcon()
	{
		animatedDiamond.BeginTween(reverse: false);
	}

	public void ToggleExtraInfo(bool value)
	{
		extraInfoRoot.SetActive(value);
		if (value)
		{
			int totalSetLevels = Data.SetLevels.Length;
			int totalCompletedSetLevels = ScoreManager.GetTotalCompletedSetLevels();
			int perfectLevelCount = ScoreManager.GetPerfectLevelCount();
			// Shown as completed over total, for example "12/40".
			completedLevelText.text = $"{totalCompletedSetLevels}/{totalSetLevels}";
			perfectLevelText.text = perfectLevelCount.ToString();
		}
	}

	public void BackButtonClicked()
	{
		UIScreenManager.CurrentScreen.SwitchBackScreen();
	}

	public static void SetHeight(float height)
	{
		Instance.footerTransform.sizeDelta = new Vector2(0f, height);
		Instance.footerHeight = height;
		// Only hiddenPos is recomputed; visiblePos and the current position are left alone, so the
		// change appears as the footer next eases.
		Instance.hiddenPos.y = Instance.visiblePos.y - Instance.footerHeight;
	}
}
