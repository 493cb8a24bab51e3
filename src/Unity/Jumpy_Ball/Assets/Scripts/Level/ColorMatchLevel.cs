/*
 * Color-match variant of the switching level. On each wall update it clears every ColorWall, draws
 * a random safe color, wall and piece plus a difficulty-based start piece, and passes them to each
 * wall. It then tints the ball's player sprites to the safe color.
 */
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

		// The integer Random.Range excludes the maximum, giving a color index of 0–6 and a wall
		// and piece of 0–3.
		ColorWallColors safeColor = (ColorWallColors)Random.Range(0, 7);
		int safeWall = Random.Range(0, 4);
		int safePiece = Random.Range(0, 4);
		// Example: difficulty 4 or lower gives 0, difficulty 6 gives 2, and the cap is 4.
		int safeFromPiece = Mathf.Clamp(difficulty - 4, 0, 4);

		for (int i = 0; i < walls.Length; i++)
		{
			walls[i].SetColor(safeWall, safePiece, safeFromPiece, safeColor);
		}

		// Collected once, on the first update. The themed component on each player sprite is
		// disabled and its renderer kept, so the tint below goes straight to the renderer.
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
		var newColor = ColorWall.WallColorToColor(safeColor);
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
