/*
 * Base class for level select buttons. Init caches references, writes the one-based level number
 * into each state label, wires the button to the abstract OnClick and calls RefreshDisplay.
 * RefreshDisplay picks one of four states in priority order (completed, played, unlocked, locked),
 * and each Set method toggles the locked, unplayed and played roots and the button's
 * interactability. Subclasses supply OnClick and IsUnlocked and override the Set methods, usually
 * calling the base version first, to add colours and extra widgets.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class LevelButton : TweenButton
{
	[SerializeField]
	[Header("Sprite References")]
	protected Sprite incompleteProgressSprite;

	[SerializeField]
	protected Sprite completeProgressSprite;

	[SerializeField]
	[Header("Progress")]
	protected GameObject progressContainer;

	[SerializeField]
	protected Image[] progressIcons;

	[SerializeField]
	protected Image crownIcon;

	[Header("Root Objects")]
	[SerializeField]
	protected Image bgImage;

	[SerializeField]
	protected Outline outline;

	[SerializeField]
	protected TextMeshProUGUI levelID;

	[Header("Locked")]
	[SerializeField]
	protected GameObject lockedRoot;

	[SerializeField]
	protected TextMeshProUGUI lockedLevelNumber;

	[Header("Unplayed")]
	[SerializeField]
	protected GameObject unplayedRoot;

	[SerializeField]
	protected TextMeshProUGUI unplayedLevelNumber;

	[Header("Played")]
	[SerializeField]
	protected GameObject playedRoot;

	[SerializeField]
	protected TextMeshProUGUI playedLevelNumber;

	[SerializeField]
	protected Image deathIcon;

	[SerializeField]
	protected TextMeshProUGUI deathCount;

	/// <summary>
	/// Looked up in Init only if still null, so a subclass can assign a different screen before
	/// calling Init.
	/// </summary>
	protected LevelSelectScreen levelSelectScreen;

	[HideInInspector]
	public int levelIndex;

	protected DSetLevel levelData;

	[HideInInspector]
	public RectTransform rectTransform;

	/// <summary>
	/// Pads the one-based number to two digits: index 0 shows "01", index 8 shows "09", and index
	/// 99 shows "100".
	/// </summary>
	protected static string levelFormat = "00";

	public abstract void OnClick();

	protected abstract bool IsUnlocked();

	protected void Init(int index, DSetLevel level, float tweenDelay = -1f)
	{
		rectTransform = GetComponent<RectTransform>();
		if (levelSelectScreen == null)
		{
			levelSelectScreen = UIScreenManager.GetMenu<LevelSelectScreen>(UIMenus.LevelSelect);
		}
		levelIndex = index;
		levelData = level;
		// The level number is shown only on the state-specific labels, so the levelID label is
		// destroyed.
		UnityEngine.Object.Destroy(levelID.gameObject);
		button.onClick.AddListener(OnClick);
		if (lockedLevelNumber != null)
		{
			lockedLevelNumber.text = (levelIndex + 1).ToString(levelFormat);
		}
		if (unplayedLevelNumber != null)
		{
			unplayedLevelNumber.text = (levelIndex + 1).ToString(levelFormat);
		}
		if (playedLevelNumber != null)
		{
			playedLevelNumber.text = (levelIndex + 1).ToString(levelFormat);
		}
		RefreshDisplay();
	}

	public void DisableOutline()
	{
		outline.enabled = false;
	}

	public virtual void RefreshDisplay()
	{
		// Completion is checked before play, and IsUnlocked is consulted only for levels never
		// played, so a played level stays open even if its unlock condition no longer holds.
		if (ScoreManager.IsSetLevelComplete(levelData.id))
		{
			SetCompleted();
		}
		else if (ScoreManager.IsSetLevelPlayed(levelData.id))
		{
			SetPlayed();
		}
		else if (IsUnlocked())
		{
			SetUnplayed();
		}
		else
		{
			SetLocked();
		}
		// This runs after the state method, so it has the final say on the outline, even over
		// SetLocked turning it off.
		outline.enabled = levelSelectScreen.lastLevelPlayed == levelIndex;
	}

	protected virtual void SetLocked()
	{
		SetActive(lockedRoot, value: true);
		SetActive(unplayedRoot, value: false);
		SetActive(playedRoot, value: false);
		SetInteractable(value: false);
		outline.enabled = false;
	}

	protected virtual void SetUnplayed()
	{
		SetActive(lockedRoot, value: false);
		SetActive(unplayedRoot, value: true);
		SetActive(playedRoot, value: false);
		SetInteractable(value: true);
		SetActive(progressContainer, value: false);
		SetActive(crownIcon.gameObject, value: false);
	}

	protected virtual void SetPlayed()
	{
		SetActive(lockedRoot, value: false);
		SetActive(unplayedRoot, value: false);
		SetActive(playedRoot, value: true);
		SetInteractable(value: true);
		SetActive(progressContainer, value: false);
		SetActive(crownIcon.gameObject, value: false);
		SetDeathCount();
	}

	protected virtual void SetCompleted()
	{
		SetActive(lockedRoot, value: false);
		SetActive(unplayedRoot, value: false);
		SetActive(playedRoot, value: true);
		SetInteractable(value: true);
		SetDeathCount();
		// Without a progress container, neither the crown nor the pickup icons are touched.
		if (progressContainer != null)
		{
			int collectedCountForSetLevel = ScoreManager.GetCollectedCountForSetLevel(levelData.id);
			// Three or more pickups show the crown alone; otherwise icons 0, 1 and 2 show juice,
			// star and water droplet as complete or incomplete, so progressIcons needs at least
			// three entries.
			if (collectedCountForSetLevel >= 3)
			{
				SetActive(progressContainer, value: false);
				SetActive(crownIcon.gameObject, value: true);
				return;
			}
			SetActive(progressContainer, value: true);
			SetActive(crownIcon.gameObject, value: false);
			bool juiceCollected = ScoreManager.IsCollectedForSetLevel(levelData.id, PickupType.Juice);
			bool starCollected = ScoreManager.IsCollectedForSetLevel(levelData.id, PickupType.Star);
			bool waterDropletCollected = ScoreManager.IsCollectedForSetLevel(levelData.id, PickupType.WaterDroplet);
			progressIcons[0].sprite = (juiceCollected ? completeProgressSprite : incompleteProgressSprite);
			progressIcons[1].sprite = (starCollected ? completeProgressSprite : incompleteProgressSprite);
			progressIcons[2].sprite = (waterDropletCollected ? completeProgressSprite : incompleteProgressSprite);
		}
	}

	protected virtual void SetDeathCount()
	{
		deathCount.text = ScoreManager.GetDeathsForSetLevel(levelData.id).ToString();
	}

	protected void SetActive(GameObject go, bool value)
	{
		// Null objects are skipped, and SetActive is called only when the active state would
		// actually change.
		if (!(go == null) && go.activeSelf != value)
		{
			go.SetActive(value);
		}
	}
}
