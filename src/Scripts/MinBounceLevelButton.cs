/*
 * A level button for minimum-bounce mode: every level counts as unlocked, so it shows only the
 * unplayed, played or completed state, read from minimum-bounce scores, and never the locked
 * state. The goal label shows the level's bounceTarget, and a click starts the level by index
 * through the minimum-bounce level select screen.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MinBounceLevelButton : LevelButton
{
	public GameObject goalContainer;

	public TextMeshProUGUI goalText;

	public void InitMinBounceButton(int index, DMinimumBounceLevel level, float tweenDelay = -1f)
	{
		levelIndex = index;
		levelData = level;
		// Assigned before Init so that Init skips its own lookup and keeps this screen.
		levelSelectScreen = UIScreenManager.GetMenu<LevelSelectScreen>(UIMenus.MinimumBounceLevelSelect);
		Init(index, level, tweenDelay);
		goalText.text = level.bounceTarget.ToString();
	}

	public override void RefreshDisplay()
	{
		if (ScoreManager.IsMinBounceLevelComplete(levelData.id))
		{
			SetCompleted();
		}
		else if (ScoreManager.IsMinBounceLevelPlayed(levelData.id))
		{
			SetPlayed();
		}
		else
		{
			SetUnplayed();
		}
		// The outline is always off for these buttons.
		outline.enabled = false;
	}

	protected override bool IsUnlocked()
	{
		return true;
	}

	public override void OnClick()
	{
		levelSelectScreen.OnClickPlayLevel(levelIndex);
	}

	/// <summary>
	/// Unlike the base version, unplayed levels use the played root with a death count and the
	/// plain panel colour.
	/// </summary>
	protected override void SetUnplayed()
	{
		SetActive(lockedRoot, value: false);
		SetActive(unplayedRoot, value: false);
		SetActive(playedRoot, value: true);
		SetInteractable(value: true);
		SetActive(progressContainer, value: false);
		SetActive(crownIcon.gameObject, value: false);
		SetDeathCount();
		bgImage.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_panel);
	}

	protected override void SetPlayed()
	{
		base.SetPlayed();
		bgImage.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_levelComplete1);
	}

	/// <summary>
	/// Completion hides the goal and always shows the crown; pickup icons are not used here.
	/// </summary>
	protected override void SetCompleted()
	{
		SetActive(lockedRoot, value: false);
		SetActive(unplayedRoot, value: false);
		SetActive(playedRoot, value: true);
		SetInteractable(value: true);
		SetDeathCount();
		goalContainer.SetActive(false);
		crownIcon.gameObject.SetActive(value: true);
		bgImage.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_levelComplete2);
	}

	protected override void SetDeathCount()
	{
		deathCount.text = ScoreManager.GetDeathsForMinBounceLevel(levelData.id).ToString();
		// The mesh is rebuilt first so that minWidth reflects the new text before it is used for
		// placement.
		deathCount.ForceMeshUpdate();
		Vector3 anchoredPosition = deathCount.rectTransform.anchoredPosition;
		// Centres the count and icon as a pair, each pushed out by half the text width plus half
		// the icon width plus 2.5; text 20 wide and an icon 30 wide put the count at 27.5 and the
		// icon at -27.5.
		anchoredPosition.x = deathCount.minWidth * 0.5f + deathIcon.rectTransform.rect.width * 0.5f + 2.5f;
		deathCount.rectTransform.anchoredPosition = anchoredPosition;
		anchoredPosition.x = 0f - deathCount.minWidth * 0.5f - deathIcon.rectTransform.rect.width * 0.5f - 2.5f;
		deathIcon.rectTransform.anchoredPosition = anchoredPosition;
	}
}
