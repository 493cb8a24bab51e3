using UnityEngine;

/// <summary>
/// This class auto corrects a rect transform to fill the screen.
/// </summary>
public class FullScreenElement : MonoBehaviour
{
	/// <summary>
	/// Runs once: the rect is stretched to its parent's edges, then the component turns itself off
	/// since nothing else is needed.
	/// </summary>
	protected virtual void Awake()
	{
		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.offsetMax = rectTransform.offsetMin = Vector2.zero;
		enabled = false;
	}
}
