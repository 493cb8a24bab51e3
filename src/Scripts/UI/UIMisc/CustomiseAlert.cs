/*
 * Shows its image, the image on its first child and its tween only when GameSettings.UnlockPoints
 * is above zero, checked each time the object is enabled. Requires a child at index 0 that has an
 * Image.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CustomiseAlert : MonoBehaviour 
{
	private Image image;
	private Image icon;
	private TweenableElement tween;

	private void Awake()
	{
		image = GetComponent<Image>();
		icon = transform.GetChild(0).GetComponent<Image>();
		tween = GetComponent<TweenableElement>();
	}

	private void OnEnable()
	{
		icon.enabled = image.enabled = tween.enabled = GameSettings.UnlockPoints > 0;
	}
}
