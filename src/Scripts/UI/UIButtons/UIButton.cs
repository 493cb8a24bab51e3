/*
 * Base for the animated buttons: caches the Button on the same object, tracks whether the pointer
 * is held, and applies interactable changes to the Button and its themed child elements.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButton : MonoBehaviour
{
	protected Button button;

	protected bool pointerDown;
	public bool interactable = true;

	protected virtual void Awake()
	{
		button = GetComponent<Button>();

		// Without a Button the component disables itself, which also stops Update in subclasses.
		if (button == null)
			enabled = false;
	}

	public virtual void SetInteractable(bool value)
	{
		// Does nothing when there is no Button or no current EventSystem, and the interactable
		// field is then left unchanged too.
		if (button == null || EventSystem.current == null) return;

		interactable = value;
		button.interactable = value;

		foreach (UIButtonThemedElement themedElement in GetComponentsInChildren<UIButtonThemedElement>())
		{
			themedElement.RefreshTheme();
		}
	}

	#region Pointer

	public virtual void OnPointerDown()
	{
		// A press is not recorded while interactable is false.
		if (!interactable) return;

		pointerDown = true;
	}

	public virtual void OnPointerUp()
	{
		pointerDown = false;
	}

	public virtual void OnPointerExit()
	{
		pointerDown = false;
	}
	#endregion
}
