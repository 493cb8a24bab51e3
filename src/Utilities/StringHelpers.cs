/*
 * Formats seconds as clock strings using floor, so every field is truncated, never rounded.
 */
using UnityEngine;
using System;

public static class StringHelpers {

	public static string FormatTimeMMSSms(float seconds) {
		// Minutes wrap at 60 and hours are dropped: 125.5 gives "02:05.500", and 3725.5 gives
		// "02:05.500" as well.
		return string.Format("{0:00}:{1:00}.{2:000}", Mathf.Floor(seconds / 60f % 60f), Mathf.Floor(seconds % 60f), Mathf.Floor((seconds - Mathf.Floor(seconds)) * 1000f));
	}

	public static string FormatTimeHHMM(float seconds) {
		return string.Format("{0:00}:{1:00}", Mathf.Floor(seconds / 60 / 60), Mathf.Floor(seconds / 60 % 60));
	}

	public static string FormatTimeHHMMSS(float seconds) {
		// For example, 3725 gives "01:02:05".
		return string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(seconds / 60 / 60), (Mathf.Floor(seconds / 60) % 60), Mathf.Floor(seconds % 60));
	}

    public static string FormatTimeDDMMYY(DateTime date) {
        // Subtracting the year's whole hundreds keeps its last two digits.
        return string.Format("{0:00}/{1:00}/{2:00}", date.Day, date.Month, date.Year - ((date.Year / 100) * 100));
    }

	public static string FormatTimeMMSS(float seconds) {
		return string.Format("{0:00}:{1:00}", Mathf.Floor(seconds / 60f % 60f), Mathf.Floor(seconds % 60f));
	}

	public static string FormatTimeMS(float seconds) {
		// Only the fractional part is shown, so 125.5 gives "500".
		return Mathf.Floor((seconds - Mathf.Floor(seconds)) * 1000f).ToString("000");
	}
}
