/*
 * Sizes its preview to the panel's aspect ratio at 300 units high, plays the recording, fills an
 * editable message with a random share message, and counts the remaining characters. Confirming
 * shares the GIF at gifPath to Twitter and destroys the panel.
 */
using UnityEngine;
using TMPro;

public class GifShareMessage : GifPlayer
{
	[SerializeField]
	private RectTransform gifPreview;

	[SerializeField]
	private TMP_InputField shareText;

	[SerializeField]
	private TextMeshProUGUI characterCount;

	private TouchScreenKeyboard keyboard;

	public string gifPath;

	private void Start()
	{
		base.transform.localScale = Vector3.one;
		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.offsetMax = (rectTransform.offsetMin = Vector2.zero);
		gifPreview.sizeDelta = new Vector2(300f * (rectTransform.rect.width / rectTransform.rect.height), 300f);
		PlayGif();
		shareText.text = GifPlayer.ShareMessage();
		UpdateCharacterCount();
	}

	public void UpdateCharacterCount()
	{
		// Counts remaining characters out of 140; the count goes negative for longer text.
		characterCount.text = (140 - shareText.text.Length).ToString();
	}

	public void OnClickConfirm()
	{
		Data.Achievements.ShareSocial.UnlockAchievement();
		AndroidSocialGate.ShareTwitterGif(gifPath, shareText.text);
		OnClickCancel();
	}

	public void OnClickCancel()
	{
		Object.Destroy(base.gameObject);
	}
}
