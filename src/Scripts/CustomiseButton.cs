/*
 * One entry on the customise screen, set up as either a character (InitCharacter) or a theme
 * (InitTheme); whichever Init ran decides how RefreshButton and OnClick behave. RefreshButton
 * shows exactly one of three roots: unlocked, locked while the player holds unlock points, or
 * locked with no points. OnClick spends an unlock point through GameSettings when the item is
 * locked and then asks CustomiseScreen to switch to it. Characters with a specialUnlockID are
 * unlocked only through isUnlockedViaSpecialUnlock, and clicking one that is still locked opens a
 * dialog that points to a store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomiseButton : TweenButton
{
	/// <summary>
	/// Set only by InitCharacter or InitTheme; RefreshButton and OnClick branch on it.
	/// </summary>
	private CustomiseButtonType buttonType;

	public bool locked;

	public DCharacter character;

	public DTheme theme;

	[Header("Object References")]
	public GameObject lockedRoot;

	public GameObject unlockableRoot;

	public GameObject unlockedRoot;

	public GameObject selectedBackground;

	public Image[] themePreviews;

	public RectTransform iconRoot;

	public void InitCharacter(DCharacter character)
	{
		buttonType = CustomiseButtonType.Character;
		this.character = character;
		// Character entries hide every theme colour swatch.
		for (int i = 0; i < themePreviews.Length; i++)
		{
			themePreviews[i].gameObject.SetActive(false);
		}
		// A new copy of the character's UI ball goes under iconRoot, is scaled to 35%, takes
		// iconRoot's own offset values and is tilted 45 degrees clockwise.
		RectTransform rectTransform = Object.Instantiate(MonoSingleton<Assets>.Instance.GetUIBall(character));
		rectTransform.SetParent(iconRoot);
		rectTransform.localScale = Vector3.one * 0.35f;
		rectTransform.offsetMax = iconRoot.offsetMax;
		rectTransform.offsetMin = iconRoot.offsetMin;
		rectTransform.localEulerAngles = new Vector3(0f, 0f, -45f);
		// Unscaled time keeps the ball animating while game time is slowed or stopped.
		rectTransform.GetComponentInChildren<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
	}

	public void InitTheme(DTheme theme)
	{
		buttonType = CustomiseButtonType.Theme;
		this.theme = theme;
		for (int i = 0; i < themePreviews.Length; i++)
		{
			// Each swatch index maps to one fixed theme element; swatches past index 4 keep
			// whatever colour they had.
			switch (i)
			{
			case 0:
				themePreviews[i].color = theme.GetColorForTheme(DTheme.ThemeElement.ui_grid);
				break;
			case 1:
				themePreviews[i].color = theme.GetColorForTheme(DTheme.ThemeElement.ui_panel);
				break;
			case 2:
				themePreviews[i].color = theme.GetColorForTheme(DTheme.ThemeElement.ui_panelText);
				break;
			case 3:
				themePreviews[i].color = theme.GetColorForTheme(DTheme.ThemeElement.ui_superButton);
				break;
			case 4:
				themePreviews[i].color = theme.GetColorForTheme(DTheme.ThemeElement.ui_button);
				break;
			}
		}
	}

	public void RefreshButton()
	{
		bool isLocked = true;
		bool hasSpecialUnlock = false;
		if (buttonType == CustomiseButtonType.Character)
		{
			// A character with a special unlock ID counts as unlocked only through
			// isUnlockedViaSpecialUnlock; the normal unlock record is checked only for the others.
			hasSpecialUnlock = !string.IsNullOrEmpty(character.specialUnlockID);
			if (hasSpecialUnlock && character.isUnlockedViaSpecialUnlock)
			{
				isLocked = false;
			}
			else if (!hasSpecialUnlock && GameSettings.CheckCharacterUnlocked(character))
			{
				isLocked = false;
			}
		}
		else if (GameSettings.CheckThemeUnlocked(theme))
		{
			isLocked = false;
		}
		// Points change only which locked root shows: a locked item with 2 points shows
		// unlockableRoot, and with 0 points shows lockedRoot.
		bool hasUnlockPoints = GameSettings.UnlockPoints > 0;
		lockedRoot.SetActive(isLocked && !hasUnlockPoints);
		unlockableRoot.SetActive(isLocked && hasUnlockPoints);
		unlockedRoot.SetActive(!isLocked);
	}

	public void OnClick()
	{
		// The whole click is ignored while CustomiseScreen refuses changes.
		if (!CustomiseScreen.Instance.CanChangeCharacter())
		{
			return;
		}
		if (buttonType == CustomiseButtonType.Character)
		{
			if (string.IsNullOrEmpty(character.specialUnlockID))
			{
				if (!GameSettings.CheckCharacterUnlocked(character))
				{
					// With a point available the character is unlocked and then selected in the
					// same click; with none, a failure sound plays and nothing changes.
					if (GameSettings.UnlockPoints > 0)
					{
						GameSettings.SetCharacterUnlocked(character);
					}
					else
					{
						Data.AudioSet.UI_ButtonFail.PlayRandomSound();
						return;
					}
				}
			}
			else if (!character.isUnlockedViaSpecialUnlock)
			{
				// Choosing YES opens the store link and starts RecheckInstalledApps on the Main
				// singleton; the click returns here either way, without selecting the character.
				AndroidDialog.Create("Special Unlock", "This character is unlocked by having " + character.specialUnlockName + " installed", "Open Store Page", "Close").ActionComplete += delegate(AndroidDialogResult result)
				{
					if (result == AndroidDialogResult.YES)
					{
						Main.OpenExternalURL(character.specialUnlockLinkAndroid);
						MonoSingleton<Main>.Instance.StartCoroutine(CustomiseScreen.Instance.RecheckInstalledApps());
					}
				};
				return;
			}
			// SetCharacter runs only when this is not already the current character.
			if (DCharacter.Current != character)
			{
				CustomiseScreen.Instance.SetCharacter(character);
			}
		}
		else
		{
			if (!GameSettings.CheckThemeUnlocked(theme))
			{
				if (GameSettings.UnlockPoints > 0)
				{
					GameSettings.SetThemeUnlocked(theme);
				}
				else
				{
					Data.AudioSet.UI_ButtonFail.PlayRandomSound();
					return;
				}
			}
			// As with characters, a theme that was just unlocked is also applied in the same
			// click.
			if (DTheme.Current != theme)
			{
				CustomiseScreen.Instance.SetTheme(theme);
			}
		}
	}

	public void SetSelected(bool value)
	{
		selectedBackground.SetActive(value);
	}
}
