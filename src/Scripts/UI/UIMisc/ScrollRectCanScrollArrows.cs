/*
 * Shows the left and right arrows based on the ScrollRect's horizontal normalized position, which
 * runs from 0 at the left end to 1 at the right. At 0.05 only the right arrow shows, and at 0.5
 * both do. The arrows update only when the scroll value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectCanScrollArrows : MonoBehaviour
{
	[SerializeField] private ScrollRect scrollRect = null;
	[SerializeField] private Image leftArrow = null;
	[SerializeField] private Image rightArrow = null;

	private void Awake()
	{
		scrollRect.onValueChanged.AddListener(ScrollRectChanged);
	}

	private void ScrollRectChanged(Vector2 scroll)
	{
		leftArrow.enabled = scroll.x > 0.1f;
		rightArrow.enabled = scroll.x < 0.9f;
	}
}
