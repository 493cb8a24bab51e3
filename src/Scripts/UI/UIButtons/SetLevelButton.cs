/*
 * Level select button for a level that belongs to a level set. It records the index, level data
 * and set, opens the level through the select screen on click, and colors its background per state
 * from the current theme. Hard sets and fully collected levels get their own colors.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SetLevelButton : LevelButton
{
	public DLevelSet levelSet;

	public void InitSetLevel(int index, DSetLevel level, DLevelSet levelSet, float tweenDelay = -1)
	{
		levelIndex = index;
		levelData = level;
		this.levelSet = levelSet;

		Init(index, level, tweenDelay);
	}

	public override void OnClick()
	{
		levelSelectScreen.OnClickPlayLevel(levelIndex);
	}

	#region Button States

	/// <summary>
	/// Unlocking depends on the crowns counted on the select screen as well as on the level index.
	/// </summary>
	protected override bool IsUnlocked()
	{
		return ScoreManager.IsLevelUnlocked(levelIndex, levelSelectScreen.crownsCollected);
	}

	protected override void SetLocked()
	{
		base.SetLocked();
		bgImage.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_grid);
	}

	protected override void SetUnplayed()
	{
		base.SetUnplayed();
		bgImage.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_panel);
	}

	protected override void SetPlayed()
	{
		base.SetPlayed();
		bgImage.color = (levelSet.setType == DLevelSet.eSetType.Hard ?
			DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_hardLevelComplete1) :
			DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_levelComplete1));
	}

	protected override void SetCompleted()
	{
		base.SetCompleted();

		int count = ScoreManager.GetCollectedCountForSetLevel(levelData.id);
		// Three collected items mark the level as fully complete and switch to the "2" theme
		// colors; any other count keeps the same colors as a played level.
		if (count == 3)
		{
			// Super Complete
			bgImage.color = (levelSet.setType == DLevelSet.eSetType.Hard ?
				DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_hardLevelComplete2) :
				DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_levelComplete2));
		}
		else
		{
			bgImage.color = (levelSet.setType == DLevelSet.eSetType.Hard ?
				DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_hardLevelComplete1) :
				DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_levelComplete1));
		}
	}

	/// <summary>
	/// Places the death count and its icon mirrored around x = 0. With a text minWidth of 30 and an
	/// icon 20 wide, the text sits at x = 27.5 and the icon at -27.5. ForceMeshUpdate comes first
	/// so that minWidth matches the current text.
	/// </summary>
	protected override void SetDeathCount()
	{
		base.SetDeathCount();

		deathCount.ForceMeshUpdate();
		Vector3 pos = deathCount.rectTransform.anchoredPosition;
		pos.x = deathCount.minWidth * 0.5f + deathIcon.rectTransform.rect.width * 0.5f + 2.5f;
		deathCount.rectTransform.anchoredPosition = pos;

		// The icon reuses pos, so it also takes the death count's y.
		pos.x = -deathCount.minWidth * 0.5f - deathIcon.rectTransform.rect.width * 0.5f - 2.5f;
		deathIcon.rectTransform.anchoredPosition = pos;
	}

	#endregion
}
