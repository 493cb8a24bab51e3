/*
 * Shows one community level in the level select list, using the state order run by the base
 * LevelButton: completed, then played, then unlocked-but-unplayed, then locked. A community level
 * unlocks when one global counter in GameSettings (bounces, pickups, deaths or distance) reaches
 * the level's unlockCost, and the locked look shows that counter as text and as a fill bar. The
 * background colour moves from ui_communityLevelComplete2 toward ui_communityLevelComplete1 as the
 * player progresses: locked 0, unplayed a third, played two thirds, completed fully. InitCommunity
 * must run before any refresh, because IsUnlocked and SetLocked read communityLevel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CommunityLevelButton : LevelButton
{
	[SerializeField]
	[Space]
	private TextMeshProUGUI unlockTypeText;

	[SerializeField]
	private TextMeshProUGUI unlockProgressText;

	[SerializeField]
	private Image unlockProgressBar;

	[SerializeField]
	[Header("Incomplete")]
	private GameObject notCompletedContainer;

	[SerializeField]
	private Image distanceProgressBar;

	[SerializeField]
	[Header("Complete")]
	private GameObject completedContainer;

	[SerializeField]
	private TextMeshProUGUI completedTime;

	[SerializeField]
	private TextMeshProUGUI completedTimeMS;

	private DCommunityLevel communityLevel;

	/// <summary>
	/// communityLevel is stored before Init because Init ends with RefreshDisplay, which can reach
	/// IsUnlocked or SetLocked, and both read this field.
	/// </summary>
	public void InitCommunity(int index, DCommunityLevel level, DLevelSet levelSet, float tweenDelay = -1f)
	{
		communityLevel = level;
		Init(index, level, tweenDelay);
	}

	public override void OnClick()
	{
		levelSelectScreen.OnClickPlayCommunityLevel(communityLevel, levelIndex);
	}

	public override void RefreshDisplay()
	{
		base.RefreshDisplay();
		// The base method has already decided whether the outline is on; this only recolours it
		// with the theme's ui_icon colour when the last level played was this community level, and
		// otherwise leaves the colour as it was.
		if (levelSelectScreen.lastLevelWasCommunity && levelSelectScreen.lastLevelPlayed == levelIndex)
		{
			outline.effectColor = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_icon);
		}
	}

	protected override bool IsUnlocked()
	{
		// An unlock type not listed here never unlocks the level.
		switch (communityLevel.unlockType)
		{
		case DCommunityLevel.eUnlockType.CommunityBounces:
			return GameSettings.GlobalBounces >= communityLevel.unlockCost;
		case DCommunityLevel.eUnlockType.CommunityPickups:
			return GameSettings.GlobalPickups >= communityLevel.unlockCost;
		case DCommunityLevel.eUnlockType.CommunityDeaths:
			return GameSettings.GlobalDeaths >= communityLevel.unlockCost;
		case DCommunityLevel.eUnlockType.CommunityDistance:
			return GameSettings.GlobalDistance >= communityLevel.unlockCost;
		default:
			return false;
		}
	}

	protected override void SetLocked()
	{
		base.SetLocked();
		bgImage.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_communityLevelComplete2);
		// Stays 0 for an unknown unlock type, so the text reads 0 and the bar shows empty.
		long progress = 0L;
		switch (communityLevel.unlockType)
		{
		case DCommunityLevel.eUnlockType.CommunityBounces:
			unlockTypeText.text = Data.Copy.common_bounces.copy;
			progress = GameSettings.GlobalBounces;
			break;
		case DCommunityLevel.eUnlockType.CommunityPickups:
			unlockTypeText.text = Data.Copy.common_pickups.copy;
			progress = GameSettings.GlobalPickups;
			break;
		case DCommunityLevel.eUnlockType.CommunityDeaths:
			unlockTypeText.text = Data.Copy.common_deaths.copy;
			progress = GameSettings.GlobalDeaths;
			break;
		case DCommunityLevel.eUnlockType.CommunityDistance:
			unlockTypeText.text = Data.Copy.common_distance.copy;
			progress = GameSettings.GlobalDistance;
			break;
		default:
			unlockTypeText.text = "ERROR: Something went wrong";
			break;
		}
		// With 12345 bounces against a cost of 50000, the text reads "12,345/50,000" and the bar
		// fills to about 0.247.
		unlockProgressText.text = progress.ToString("#,##0") + "/" + communityLevel.unlockCost.ToString("#,##0");
		unlockProgressBar.fillAmount = (float)progress / (float)communityLevel.unlockCost;
	}

	protected override void SetUnplayed()
	{
		base.SetUnplayed();
		bgImage.color = Color.Lerp(DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_communityLevelComplete2), DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_communityLevelComplete1), 0.3333f);
	}

	protected override void SetPlayed()
	{
		base.SetPlayed();
		notCompletedContainer.SetActive(true);
		completedContainer.SetActive(false);
		// The bar is the best distance stored for this level divided by the LevelLength of its
		// prefab, loaded by prefabName each time this state is shown; for example 45 of 150 gives
		// 0.3.
		distanceProgressBar.fillAmount = ScoreManager.GetDistanceForSetLevel(levelData.id) / MonoSingleton<Assets>.Instance.LoadCommunityLevelByName(levelData.prefabName).LevelLength;
		bgImage.color = Color.Lerp(DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_communityLevelComplete2), DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_communityLevelComplete1), 0.6666f);
	}

	protected override void SetCompleted()
	{
		base.SetCompleted();
		notCompletedContainer.SetActive(false);
		completedContainer.SetActive(true);
		// One stored time feeds both labels, minutes and seconds in one and the sub-second part in
		// the other.
		float timeForSetLevel = ScoreManager.GetTimeForSetLevel(levelData.id);
		completedTime.text = StringHelpers.FormatTimeMMSS(timeForSetLevel);
		completedTimeMS.text = StringHelpers.FormatTimeMS(timeForSetLevel);
		bgImage.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_communityLevelComplete1);
	}
}
