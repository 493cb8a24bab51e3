/*
 * Lays out level buttons in a grid of rows and tracks the lowest and highest level index it holds,
 * so callers can ask InRange whether a level belongs to this grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSetGrid : MonoBehaviour
{
	public List<LevelButton> buttons;
	public RectTransform rectTransform;

	private float xPos;
	private float yPos = 35.0f;
	public int minLevel = int.MaxValue;
	public int maxLevel = int.MinValue;

	private void OnEnable()
	{
		transform.SetAsLastSibling();
	}

	/// <summary>
	/// Rows and columns are both 180 units apart, and each row starts at x = 360/itemsPerRow. With
	/// 4 per row the first button goes to (90, -145), the next ones to x 270, 450 and 630, and the
	/// fifth starts a new row at (90, -325).
	/// </summary>
	public void AddButton(LevelButton button, int itemsPerRow = 4)
	{
		if (buttons.Count % itemsPerRow == 0)
		{
			yPos -= 180.0f;
			xPos = 360.0f / itemsPerRow;
		}
		else
		{
			xPos += 180.0f;
		}

		if (buttons == null)
			buttons = new List<LevelButton>();

		if (button.levelIndex < minLevel)
			minLevel = button.levelIndex;

		if (button.levelIndex > maxLevel)
			maxLevel = button.levelIndex;

		buttons.Add(button);

		button.transform.SetParent(transform);
		// Moving each new button to sibling index 0 makes it draw beneath the buttons added
		// earlier.
		button.transform.SetSiblingIndex(0);
		button.transform.localScale = Vector3.one;
		button.rectTransform.anchoredPosition = new Vector2(xPos, yPos);
	}

	/// <summary>
	/// Inclusive on both ends. An empty grid keeps min at int.MaxValue and max at int.MinValue, so
	/// no index is in range.
	/// </summary>
	public bool InRange(int index)
	{
		if (index >= minLevel && index <= maxLevel)
			return true;
		else
			return false;
	}

	public void SetVisible(bool visible)
	{
		foreach (SetLevelButton button in buttons)
		{
			button.gameObject.SetActive(visible);
		}
	}
}
