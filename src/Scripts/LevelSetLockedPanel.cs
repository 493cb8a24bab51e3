/*
 * An overlay on a locked level set that shows crowns collected against unlockCost and up to three
 * follow buttons, each of which can also unlock the set. RefreshDisplay hides the panel once there
 * are enough crowns or any follow flag is set on the set. Otherwise only the set held in the
 * shared static socialUnlockSet gets follow buttons. RefreshButtons centres the visible buttons
 * 200 units apart with "or" labels between them, and drops the bottom background when no button is
 * left. A press runs FakeFollowSocial on the Main singleton, which locks input, shows a spinner,
 * calls the home screen's handler for that network, then marks the set unlocked and refreshes
 * level select.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LevelSetLockedPanel : MonoBehaviour
{
	/// <summary>
	/// Shared by every panel: the first locked set to refresh claims it, and panels for any other
	/// set then show no follow buttons.
	/// </summary>
	public static DLevelSet socialUnlockSet = null;

	[SerializeField]
	private RectTransform bgTop;

	[SerializeField]
	private RectTransform bgBottom;

	[SerializeField]
	private TextMeshProUGUI requiredLabel;

	[Header("Social")]
	[SerializeField]
	private RectTransform twitterButton;

	[SerializeField]
	private RectTransform facebookButton;

	[SerializeField]
	private RectTransform youtubeButton;

	[SerializeField]
	[Space]
	private RectTransform twitterLike;

	[SerializeField]
	private RectTransform facebookLike;

	[SerializeField]
	private RectTransform youtubeLike;

	[Header("OR")]
	[SerializeField]
	private TextMeshProUGUI or1;

	[SerializeField]
	private TextMeshProUGUI or2;

	[Header("Spinner")]
	[SerializeField]
	private RectTransform spinner;

	public DLevelSet levelSet;

	private bool processing;

	/// <summary>
	/// The count is always 0 to 3, so -1 forces the first RefreshButtons call to lay out the
	/// buttons.
	/// </summary>
	private int lastCount = -1;

	public void RefreshDisplay(int crowns)
	{
		// A set whose own follow flag is set opens regardless of crowns; with 7 of 10 crowns and
		// no flag, the label reads "7/10".
		if (crowns >= levelSet.unlockCost || levelSet.WasUnlockedViaTwitter || levelSet.WasUnlockedViaFacebook || levelSet.WasUnlockedViaYoutube)
		{
			base.gameObject.SetActive(value: false);
		}
		else
		{
			base.gameObject.SetActive(value: true);
			requiredLabel.text = $"{crowns}/{levelSet.unlockCost}";
			if (socialUnlockSet == null)
			{
				socialUnlockSet = levelSet;
			}
			if (socialUnlockSet == levelSet)
			{
				// A network already used on this set counts as unlocked, so its button is hidden.
				RefreshButtons(levelSet.IsAnyUnlockedViaTwitter, levelSet.IsAnyUnlockedViaFacebook, levelSet.IsAnyUnlockedViaYoutube);
			}
			else
			{
				// Other sets pass all three as unlocked, which gives zero buttons and hides the
				// bottom background.
				RefreshButtons(twitterUnlocked: true, facebookUnlocked: true, youtubeUnlocked: true);
			}
		}
		spinner.gameObject.SetActive(value: false);
	}

	private void RefreshButtons(bool twitterUnlocked, bool facebookUnlocked, bool youtubeUnlocked)
	{
		// The count of buttons still to show; the layout is redone only when this number changes.
		int buttonCount = (twitterUnlocked ? 0 : 1) + (facebookUnlocked ? 0 : 1) + (youtubeUnlocked ? 0 : 1);
		if (buttonCount == lastCount)
		{
			return;
		}
		lastCount = buttonCount;
		// index advances only past shown buttons, so the visible ones pack into consecutive slots.
		int index = 0;
		if (SetButtonEnabled(twitterButton, twitterLike, !twitterUnlocked, index, buttonCount))
		{
			index++;
		}
		if (SetButtonEnabled(facebookButton, facebookLike, !facebookUnlocked, index, buttonCount))
		{
			index++;
		}
		SetButtonEnabled(youtubeButton, youtubeLike, !youtubeUnlocked, index, buttonCount);
		switch (buttonCount)
		{
		// Three buttons at -200, 0 and 200 put the "or" labels at -100 and 100; two buttons at
		// -100 and 100 put one label at 0.
		case 3:
			or1.enabled = true;
			or1.rectTransform.anchoredPosition = Vector2.right * -100f;
			or2.enabled = true;
			or2.rectTransform.anchoredPosition = Vector2.right * 100f;
			break;
		case 2:
			or1.enabled = true;
			or1.rectTransform.anchoredPosition = Vector2.zero;
			or2.enabled = false;
			break;
		case 1:
			or1.enabled = false;
			or2.enabled = false;
			break;
		}
		// Changes only when the bottom background's visibility flips: showing it puts bgTop back
		// at zero, and hiding it moves bgTop down by 60% of its height, so a height of 300 moves
		// it down 180.
		if (buttonCount > 0 != bgBottom.gameObject.activeSelf)
		{
			bgBottom.gameObject.SetActive(buttonCount > 0);
			if (buttonCount > 0)
			{
				bgTop.anchoredPosition = Vector2.zero;
				return;
			}
			Vector2 anchoredPosition = bgTop.anchoredPosition;
			anchoredPosition.y -= bgTop.rect.height * 0.6f;
			bgTop.anchoredPosition = anchoredPosition;
		}
	}

	private bool SetButtonEnabled(RectTransform button, RectTransform likeLabel, bool enabled, int index, int count)
	{
		if (enabled)
		{
			button.gameObject.SetActive(value: true);
			likeLabel.gameObject.SetActive(value: true);
			Vector2 anchoredPosition = button.anchoredPosition;
			// x = (index - (count - 1) / 2) * 200, so a count of 3 gives -200, 0 and 200, a count
			// of 2 gives -100 and 100, and a count of 1 gives 0; the like label takes the same x
			// but keeps its own y.
			anchoredPosition.x = ((float)index - (float)(count - 1) * 0.5f) * 200f;
			button.anchoredPosition = anchoredPosition;
			anchoredPosition.y = likeLabel.anchoredPosition.y;
			likeLabel.anchoredPosition = anchoredPosition;
			return true;
		}
		button.gameObject.SetActive(value: false);
		likeLabel.gameObject.SetActive(value: false);
		return false;
	}

	public void OnPressedFollowTwitter()
	{
		// Ignored once this set already has a Twitter unlock; the Facebook and YouTube handlers
		// below work the same way.
		if (!levelSet.IsAnyUnlockedViaTwitter)
		{
			MonoSingleton<Main>.Instance.StartCoroutine(FakeFollowSocial(twitterButton, "Twitter"));
		}
	}

	public void OnPressedFollowFacebook()
	{
		if (!levelSet.IsAnyUnlockedViaFacebook)
		{
			MonoSingleton<Main>.Instance.StartCoroutine(FakeFollowSocial(facebookButton, "Facebook"));
		}
	}

	public void OnPressedFollowYoutube()
	{
		if (!levelSet.IsAnyUnlockedViaYoutube)
		{
			MonoSingleton<Main>.Instance.StartCoroutine(FakeFollowSocial(youtubeButton, "Youtube"));
		}
	}

	private IEnumerator FakeFollowSocial(RectTransform button, string socialNetwork)
	{
		// A press while one is already running is ignored, and with no internet a message is shown
		// before any input is locked.
		if (processing)
		{
			yield break;
		}
		Debug.Log("Follow via: " + socialNetwork + ". Processing");
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			AndroidMessage.Create(Data.Copy.levels_Follow_NoInternet_Title.copy, Data.Copy.levels_Follow_NoInternet_Body.copy);
			yield break;
		}
		// UI input and level select scrolling stay locked until the end, and the spinner takes the
		// pressed button's place.
		processing = true;
		UIScreenManager.LockUIInput(locked: true);
		UIScreenManager.GetMenu<LevelSelectScreen>(UIMenus.LevelSelect).scrollRect.enabled = false;
		spinner.anchoredPosition = button.anchoredPosition;
		spinner.gameObject.SetActive(value: true);
		button.gameObject.SetActive(value: false);
		yield return new WaitForSeconds(2f);
		if (socialNetwork == "Twitter")
		{
			UIScreenManager.GetMenu<HomeScreen>(UIMenus.Home).OnClickTwitter();
		}
		else if (socialNetwork == "Facebook")
		{
			UIScreenManager.GetMenu<HomeScreen>(UIMenus.Home).OnClickFacebook();
		}
		else if (socialNetwork == "Youtube")
		{
			UIScreenManager.GetMenu<HomeScreen>(UIMenus.Home).OnClickYoutube();
		}
		// Waits two frames and then 2 seconds; the flag below is set after these waits, and
		// nothing here reads a result back from the handler.
		yield return 0;
		yield return 0;
		yield return new WaitForSeconds(2f);
		Debug.Log("Follow via: " + socialNetwork + ". Confirmed");
		processing = false;
		UIScreenManager.LockUIInput(locked: false);
		UIScreenManager.GetMenu<LevelSelectScreen>(UIMenus.LevelSelect).scrollRect.enabled = true;
		spinner.gameObject.SetActive(value: false);
		switch (socialNetwork)
		{
		case "Twitter":
			levelSet.WasUnlockedViaTwitter = true;
			break;
		case "Facebook":
			levelSet.WasUnlockedViaFacebook = true;
			break;
		case "Youtube":
			levelSet.WasUnlockedViaYoutube = true;
			break;
		}
		Data.AudioSet.UI_Unlock.PlayRandomSound();
		// Refreshing level select lets this panel hide now that the set has a follow flag.
		UIScreenManager.GetMenu<LevelSelectScreen>(UIMenus.LevelSelect).UpdateButtonStates(false);
	}

	private void Update()
	{
		if (processing)
		{
			// Turns the spinner clockwise by 180 times Timers.UIDT degrees each frame while a
			// follow is in progress.
			spinner.Rotate(0f, 0f, -180f * Timers.UIDT);
		}
	}
}
