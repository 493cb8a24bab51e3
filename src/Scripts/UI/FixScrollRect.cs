/*
 * Forwards drag and scroll events received by this element to the nearest ScrollRect on itself or
 * a parent, so a child that takes pointer events still lets the list scroll.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FixScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
{
	ScrollRect scrollRect;

	/// <summary>
	/// Requires a ScrollRect on this object or a parent before any event arrives.
	/// </summary>
	private void Start()
	{
		scrollRect = GetComponentInParent<ScrollRect>();
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		scrollRect.OnBeginDrag(eventData);
	}

	public void OnDrag(PointerEventData eventData)
	{
		scrollRect.OnDrag(eventData);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		scrollRect.OnEndDrag(eventData);
	}

	public void OnScroll(PointerEventData data)
	{
		scrollRect.OnScroll(data);
	}
}
