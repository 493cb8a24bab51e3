using System.Collections.Generic;
using UnityEngine;

public class ColorMatchLevel : SwitchingLevel
{
	[System.NonSerialized]
	ColorWall[] walls;

	private List<SpriteRenderer> ballSprites;

	protected override void Start()
	{
		GameType = GameType.ColorMatch;
		walls = wallsContainer.GetComponentsInChildren<ColorWall>();

		base.Start();
	}

	protected override void UpdatedWalls()
	{
		ClearColors();

		ColorWallColors c = (ColorWallColors)Random.Range(0, 7);
		int initialColor = Random.Range(0, 4);
		int sequenceLength = Random.Range(0, 4);
		int win = Mathf.Clamp(difficulty - 4, 0, 4);

		for (int i = 0; i < walls.Length; i++)
		{
			walls[i].SetColor(initialColor, sequenceLength, win, c);
		}

		if (this.ballSprites == null) {
			this.ballSprites = new List<SpriteRenderer>();
			var ballSprites = ball.GetComponentsInChildren<SpriteRendererThemedElement>(true);

			foreach (var ballSprite in ballSprites) {
				if (ballSprite.element == DTheme.ThemeElement.g_player) {
					ballSprite.enabled = false;
					this.ballSprites.Add(ballSprite.GetComponent<SpriteRenderer>());
				}
			}
		}
		var newColor = ColorWall.WallColorToColor(c);
		for (int i = 0; i < this.ballSprites.Count; i++) {
			this.ballSprites[i].color = newColor;
		}
	}

	void ClearColors()
	{
		for (int i = 0; i < walls.Length; i++) {
			walls[i].ClearColor();
		}
	}
}
