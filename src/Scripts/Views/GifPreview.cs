/*
 * Runs the end-of-game GIF preview. It loops the recorded frames, shows re-enable or disabled
 * panels when recording is off or empty, and handles three share buttons. Each button records the
 * share type and logs an analytics event; if frames exist and storage permission is granted, the
 * recording is saved to a file once and the path is reused afterwards. Save progress and
 * completion reach Update through progressPercent and progressNeedsUpdating. A value above 100
 * marks completion: Twitter shares then send the file directly, while Facebook and native shares
 * go through a Giphy upload whose id is cached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using SA.Android.Manifest;
using WyrmTale;

public class GifPreview : GifPlayer
{
	[SerializeField]
	private GameObject percent;

	[SerializeField]
	private GameObject share;

	[SerializeField]
	private GameObject reenable;

	[SerializeField]
	private GameObject redisable;

	[SerializeField]
	private TextMeshProUGUI progress;

	[SerializeField]
	private Image giphyImage;

	[SerializeField]
	private TextMeshProUGUI progressCaption;

	[SerializeField]
	private TextMeshProUGUI disabledCaption;

	/// <summary>
	/// Empty until a save completes; PlayGif clears it, so a new recording is saved again.
	/// </summary>
	private string gifPath;

	private SharingType shareType;

	/// <summary>
	/// Raised by the recorder callbacks and the upload coroutine, and consumed by Update while
	/// playing.
	/// </summary>
	private bool progressNeedsUpdating;

	/// <summary>
	/// Shown with a percent format that multiplies by 100, so 0.5 displays as 50%; any value above
	/// 100 is treated as save completion instead.
	/// </summary>
	private float progressPercent;

	private Coroutine giphyUpload;

	private bool giphyUploading;

	/// <summary>
	/// Once set, later Facebook or native shares skip the upload; StopGif clears it.
	/// </summary>
	private string giphyUploadedId;

	public override void PlayGif()
	{
		// With recording switched off, the panels go to the disabled state, which also stops
		// playback, and nothing plays.
		if (!GameSettings.GifRecording)
		{
			SetRecordingEnabled(enabled: false);
			return;
		}

		SetRecordingEnabled(enabled: true);
		base.PlayGif();
		giphyImage.enabled = false;
		gifPath = string.Empty;
		ResetProgressDisplay(visible: false);
	}

	public override void StopGif()
	{
		base.StopGif();
		MomentsRecorder.AbortSave();
		// Cancels an upload in progress and forgets the uploaded id, so the next Giphy share
		// uploads again.
		if (giphyUpload != null)
		{
			StopCoroutine(giphyUpload);
		}

		giphyUploading = false;
		giphyUploadedId = null;
	}

	protected override void Update()
	{
		base.Update();
		// Progress is applied only while playing, so a save that completes after StopGif does not
		// trigger a share.
		if (Playing && progressNeedsUpdating)
		{
			progressNeedsUpdating = false;
			if (progressPercent > 100f)
			{
				ResetProgressDisplay(visible: false);
				// Twitter shares the saved file directly; Facebook and native shares go through
				// Giphy.
				switch (shareType)
				{
				case SharingType.Twitter:
					TwitterShare();
					break;
				case SharingType.Facebook:
				case SharingType.Native:
					GiphyShare();
					break;
				}
			}
			else
			{
				progress.text = progressPercent.ToString("##0%");
			}
		}
	}

	/// <summary>
	/// True swaps the share buttons for a percent readout at 0% with a caption; false swaps back
	/// and hides the caption.
	/// </summary>
	private void ResetProgressDisplay(bool visible)
	{
		if (visible)
		{
			share.SetActive(value: false);
			percent.SetActive(value: true);
			progress.text = "0%";
			progressNeedsUpdating = false;
			progressPercent = 0f;
			progressCaption.gameObject.SetActive(value: true);
		}
		else
		{
			share.SetActive(value: true);
			percent.SetActive(value: false);
			progressCaption.gameObject.SetActive(value: false);
		}
	}

	private void SetRecordingEnabled(bool enabled)
	{
		reenable.SetActive(!enabled);
		// The disabled-video panel shows when recording is on but the recorder captured nothing.
		if (enabled && MomentsRecorder.Recorder.IsEmpty)
		{
			redisable.SetActive(value: true);
		}
		else
		{
			redisable.SetActive(value: false);
		}

		percent.SetActive(enabled);
		share.SetActive(enabled);
		giphyImage.enabled = false;
		// A white tint shows real frames; otherwise the preview takes the theme's second accent
		// color.
		previewImage.color = ((enabled && !MomentsRecorder.Recorder.IsEmpty) ? Color.white : DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_accent2));
		if (!enabled)
		{
			// Turning recording off stops playback and aborts any save or upload through StopGif,
			// then clears the image.
			StopGif();
			previewImage.texture = null;
		}
	}

	/// <summary>
	/// Save progress callback; it only stores the value and raises the flag, leaving every UI
	/// change to Update.
	/// </summary>
	private void OnSaveProgressUpdated(int id, float progress)
	{
		progressNeedsUpdating = true;
		progressPercent = progress;
	}

	public void OnPressReenableVideo()
	{
		GameSettings.GifRecording = true;
		if (!MomentsRecorder.Recorder.IsEmpty)
		{
			SetRecordingEnabled(enabled: true);
			PlayGif();
		}
		else
		{
			reenable.SetActive(value: false);
			redisable.SetActive(value: true);
		}

		// The three share handlers and the two toggle handlers log the same parameters: game type,
		// level name, a date for daily modes or the level number otherwise, and the current
		// distance.
		Dictionary<int, string> eventParams = new Dictionary<int, string>();
		eventParams.Add((int)Params.GameType, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
		eventParams.Add((int)Params.Level, LevelCommon.CurrentLevel.LevelName);
		if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
		{
			eventParams.Add((int)Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			eventParams.Add((int)Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
		}

		eventParams.Add((int)Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());
		Data.Analytics.Gif.LogEvent(0L, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, "Enabled", eventParams);
	}

	public void OnPressDisableVideo()
	{
		GameSettings.GifRecording = false;
		SetRecordingEnabled(enabled: false);
		Dictionary<int, string> eventParams = new Dictionary<int, string>();
		eventParams.Add((int)Params.GameType, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
		eventParams.Add((int)Params.Level, LevelCommon.CurrentLevel.LevelName);
		if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
		{
			eventParams.Add((int)Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			eventParams.Add((int)Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
		}

		eventParams.Add((int)Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());
		Data.Analytics.Gif.LogEvent(0L, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, "Disabled", eventParams);
	}

	public void OnPressShareNative()
	{
		shareType = SharingType.Native;
		RequestPermissionOrProceed();
		Dictionary<int, string> eventParams = new Dictionary<int, string>();
		eventParams.Add((int)Params.GameType, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
		eventParams.Add((int)Params.Level, LevelCommon.CurrentLevel.LevelName);
		if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
		{
			eventParams.Add((int)Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			eventParams.Add((int)Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
		}

		eventParams.Add((int)Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());
		Data.Analytics.Share_Native.LogEvent(0L, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, string.Empty, eventParams);
	}

	public void OnPressShareTwitter()
	{
		shareType = SharingType.Twitter;
		RequestPermissionOrProceed();
		Dictionary<int, string> eventParams = new Dictionary<int, string>();
		eventParams.Add((int)Params.GameType, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
		eventParams.Add((int)Params.Level, LevelCommon.CurrentLevel.LevelName);
		if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
		{
			eventParams.Add((int)Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			eventParams.Add((int)Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
		}

		eventParams.Add((int)Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());
		Data.Analytics.Share_Twitter.LogEvent(0L, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, string.Empty, eventParams);
	}

	public void OnPresshShareFacebook()
	{
		shareType = SharingType.Facebook;
		RequestPermissionOrProceed();
		Dictionary<int, string> eventParams = new Dictionary<int, string>();
		eventParams.Add((int)Params.GameType, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType));
		eventParams.Add((int)Params.Level, LevelCommon.CurrentLevel.LevelName);
		if (LevelCommon.CurrentLevel.GameType == GameType.DailyEndless || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel)
		{
			eventParams.Add((int)Params.LevelCount, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			eventParams.Add((int)Params.LevelCount, LevelCommon.CurrentLevel.LevelNum.ToString());
		}

		eventParams.Add((int)Params.Distance, LevelCommon.CurrentLevel.GetCurrentDistance().ToString());
		Data.Analytics.Share_Facebook.LogEvent(0L, System.Enum.GetName(typeof(GameType), LevelCommon.CurrentLevel.GameType), string.Empty, string.Empty, eventParams);
	}

	private void RequestPermissionOrProceed()
	{
		// Returns quietly when the recorder holds no usable frames, meaning a first frame index of
		// 0 together with a null frame array, an empty one or one whose first entry is null.
		if (MomentsRecorder.Recorder.GetFirstFrame() == 0 && (MomentsRecorder.Recorder.GetFrames() == null || MomentsRecorder.Recorder.GetFrames().Length == 0 || MomentsRecorder.Recorder.GetFrames()[0] == null))
		{
			return;
		}

		// Processing continues only through the callback, and only when permission is granted.
		RequestPermission.RequestPermissionIfRequired(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE, Data.Copy.permissions_storage_request, Data.Copy.permissions_storage_denied, AndroidPermissionGranted);
	}

	private void AndroidPermissionGranted(AN_ManifestPermission permission, bool granted)
	{
		if (granted)
		{
			ProcessGif();
		}
	}

	private void ProcessGif()
	{
		// The first share saves the recording to a file named temp with progress reporting; later
		// shares hide the readout and complete at once with the cached path.
		if (string.IsNullOrEmpty(gifPath))
		{
			ResetProgressDisplay(visible: true);
			MomentsRecorder.SaveRecording("temp", OnProcessingComplete, OnSaveProgressUpdated, null);
			progressCaption.text = Data.Copy.shareGif_generating.GetCopy(DTranslation.Language).ToUpper();
		}
		else
		{
			ResetProgressDisplay(visible: false);
			OnProcessingComplete(0, gifPath);
		}
	}

	private void OnProcessingComplete(int id, string filepath)
	{
		gifPath = filepath;
		progressNeedsUpdating = true;
		// Any value above 100 tells Update the save is done; 999 sits far above the upload's 0 to
		// 1 readings.
		progressPercent = 999f;
	}

	private void TwitterShare()
	{
		AndroidSocialGate.ShareTwitterGif(gifPath, GifPlayer.ShareMessage());
		// The achievement unlocks once the share call is made, not when posting is confirmed.
		Data.Achievements.ShareSocial.UnlockAchievement();
	}

	private void GiphyShare()
	{
		// A second press during an upload is ignored.
		if (giphyUploading)
		{
			return;
		}

		// Without a cached id, the upload runs first and posts when it finishes; with one, posting
		// happens at once.
		if (string.IsNullOrEmpty(giphyUploadedId))
		{
			giphyUpload = this.StartCoroutine(GiphyUpload(gifPath));
			return;
		}

		switch (shareType)
		{
		case SharingType.Twitter:
			PostGiphyToTwitter();
			break;
		case SharingType.Facebook:
			PostGiphyToFacebook();
			break;
		case SharingType.Native:
			PostGiphyToNative();
			break;
		}
	}

	private IEnumerator GiphyUpload(string filename)
	{
		Debug.Log("Uploading to giphy");
		progressCaption.text = Data.Copy.shareGif_uploading.GetCopy(DTranslation.Language).ToUpper();
		ResetProgressDisplay(visible: true);
		giphyImage.enabled = true;
		// The form holds the account fields, the tags and the whole GIF file read into memory.
		WWWForm form = new WWWForm();
		form.AddField("api_key", "YOUR_GIPHY_API_KEY");
		form.AddField("username", "zentatix");
		form.AddField("tags", "OneMoreBounce, ZentaTix");
		byte[] data = System.IO.File.ReadAllBytes(filename);
		form.AddBinaryData("file", data);
		giphyUploading = true;
		progressPercent = 0f;
		bool fakeProgress = false;
		WWW w = new WWW("http://upload.giphy.com/v1/gifs", form);
		while (!w.isDone)
		{
			// If the upload reports full progress while the shown progress is still 0, the
			// coroutine switches to synthetic progress of 0.025 per second, displayed as 2.5% per
			// second, until the response arrives.
			if (w.uploadProgress == 1f && progressPercent == 0f)
			{
				fakeProgress = true;
			}

			if (fakeProgress)
			{
				progressPercent += Time.unscaledDeltaTime * 0.025f;
			}
			else
			{
				progressPercent = w.uploadProgress;
			}

			progressNeedsUpdating = true;
			yield return null;
		}

		// Forces the readout to 100% before waiting on the response.
		progressPercent = 1f;
		progressNeedsUpdating = true;
		yield return w;
		giphyUploading = false;
		if (!string.IsNullOrEmpty(w.error))
		{
			Debug.LogError(w.error);
		}
		else
		{
			// The id is read from the data object of the JSON response and cached for later
			// shares.
			string gifId = (new JSON
			{
				serialized = w.text
			}.ToJSON("data")).ToString("id");
			Debug.Log("Giphy uploaded: " + gifId);
			giphyUploadedId = gifId;
			switch (shareType)
			{
			case SharingType.Twitter:
				PostGiphyToTwitter();
				break;
			case SharingType.Facebook:
				PostGiphyToFacebook();
				break;
			case SharingType.Native:
				PostGiphyToNative();
				break;
			}
		}

		// Runs on both success and error, restoring the share buttons and hiding the Giphy image.
		percent.SetActive(value: false);
		share.SetActive(value: true);
		giphyImage.enabled = false;
	}

	private void PostGiphyToNative()
	{
		string gifUrl = "http://giphy.com/gifs/" + giphyUploadedId;
		// The Giphy page URL for the id leads the text, followed by a random share message on the
		// next line.
		AndroidSocialGate.StartShareIntent("Share Gif", gifUrl + "\n" + GifPlayer.ShareMessage(), string.Empty);
	}

	private void PostGiphyToTwitter()
	{
		string gifUrl = "http://giphy.com/gifs/" + giphyUploadedId;
		AndroidSocialGate.StartShareIntent("Share Gif", gifUrl + "\n" + GifPlayer.ShareMessage(), "twi");
	}

	private void PostGiphyToFacebook()
	{
		TryFacebookSignin();
	}

	private void TryFacebookSignin()
	{
		if (!Facebook.Unity.FB.IsInitialized)
		{
			// The handler subscribes before Init and removes itself in OnInitComplete, so one
			// initialisation produces one share.
			SPFacebook.OnInitCompleteAction += OnInitComplete;
			SPFacebook.Instance.Init();
		}
		else
		{
			ShareViaFacebook();
		}
	}

	private void OnInitComplete()
	{
		SPFacebook.OnInitCompleteAction -= OnInitComplete;
		ShareViaFacebook();
	}

	private void ShareViaFacebook()
	{
		string gifUrl = "http://giphy.com/gifs/" + giphyUploadedId;
		// The Giphy page URL is passed as the link, title, description and image URI; the
		// achievement unlocks after the call is made.
		Facebook.Unity.FB.ShareLink(new System.Uri(gifUrl), gifUrl, gifUrl, new System.Uri(gifUrl), null);
		Data.Achievements.ShareSocial.UnlockAchievement();
	}
}
