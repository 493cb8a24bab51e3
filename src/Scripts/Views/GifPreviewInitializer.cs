/*
 * Offsets itself vertically, spawns a stretched preview child and initialises its position tween.
 * In Start it sets the preview's height to match the screen's aspect ratio and then disables
 * itself.
 */
using UnityEngine;

public class GifPreviewInitializer : MonoBehaviour
{
	[SerializeField]
	private GifPreview preview;

	private RectTransform previewRect;

	[SerializeField]
	private float previewOffsetY;

	private void Awake()
	{
		GetComponent<RectTransform>().anchoredPosition = Vector2.up * previewOffsetY;
		previewRect = Object.Instantiate(preview).GetComponent<RectTransform>();
		previewRect.SetParent(base.transform);
		previewRect.localScale = Vector3.one;
		previewRect.offsetMax = (previewRect.offsetMin = Vector2.zero);
		previewRect.GetComponent<TweenableElement>().tweenPosition.Init(previewRect);
	}

	private void Start()
	{
		// For example, a 600-wide preview on a 1080x1920 screen becomes about 1067 high.
		previewRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, previewRect.rect.width * ((float)Screen.height / (float)Screen.width));
		enabled = false;
	}
}
