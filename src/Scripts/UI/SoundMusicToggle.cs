/*
 * Shows an on or off icon for either sound effects or music, and on tap flips the matching
 * AudioManager volume between 0 and 1, logging each change as an analytics event. The icons are
 * set from prefs when the object is enabled and from the new volume when toggled.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data.Analytics;

public class SoundMusicToggle : MonoBehaviour
{
	public enum SoundMusicToggleMode { Sound, Music };
	public SoundMusicToggleMode mode;

	public GameObject onImage;
	public GameObject offImage;

	private void OnEnable()
	{
		// Both prefs default to true, so a player who has never toggled sees the on icon.
		if (mode == SoundMusicToggleMode.Music)
		{
			bool state = GameSettings.GetPrefs<bool>("musicOn", true);
			onImage.SetActive(state);
			offImage.SetActive(!state);
		}
		else
		{
			bool state = GameSettings.GetPrefs<bool>("soundOn", true);
			onImage.SetActive(state);
			offImage.SetActive(!state);
		}
	}

	public void ToggleSound()
	{
		// Only an exact volume of 1 counts as on; any other value, including a partial one, is
		// raised to 1.
		if (AudioManager.Instance.sfxVolume == 1.0f)
		{
			AudioManager.Instance.SetSFXVolume(0.0f);

			offImage.SetActive(true);
			onImage.SetActive(false);

			SFX.LogEvent(0, string.Empty, string.Empty, "Off");
		}
		else
		{
			AudioManager.Instance.SetSFXVolume(1.0f);

			offImage.SetActive(false);
			onImage.SetActive(true);

			SFX.LogEvent(0, string.Empty, string.Empty, "On");
		}
	}

	public void ToggleMusic()
	{
		// Same exact-match rule as ToggleSound, applied to the music volume.
		if (AudioManager.Instance.musicVolume == 1.0f)
		{
			AudioManager.Instance.SetMusicVolume(0.0f);

			offImage.SetActive(true);
			onImage.SetActive(false);

			Music.LogEvent(0, string.Empty, string.Empty, "Off");
		}
		else
		{
			AudioManager.Instance.SetMusicVolume(1.0f);

			offImage.SetActive(false);
			onImage.SetActive(true);

			Music.LogEvent(0, string.Empty, string.Empty, "On");
		}
	}
}
