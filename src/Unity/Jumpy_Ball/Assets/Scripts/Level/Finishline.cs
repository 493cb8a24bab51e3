/*
 * Themed finish line. It colors the checkers, glows, touch glows and particles from the theme,
 * pulses the glows every frame and scrolls the checker texture. After Touched it also plays an
 * expanding burst on the touch glows until Reset.
 */
using UnityEngine;

public class Finishline : ThemedElement
{
	[SerializeField] MeshRenderer checkers;
	[SerializeField] SpriteRenderer[] glows;
	[SerializeField] SpriteRenderer[] touchGlows;
	[SerializeField] ParticleSystem[] particles;

	bool touched;
	float glowTimer;
	float timer;

	float tempFloat;
	Color tempColor;
	Vector3 scale = Vector3.one;

	Vector2 checkersOffset = Vector2.zero;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override bool GetGraphic()
	{
		return true;
	}

	public override void RefreshTheme()
	{
		tempColor = DTheme.Current.GetColorForTheme(element);
		// Writes to the shared material, so every renderer using that material takes the theme
		// color.
		checkers.sharedMaterial.color = tempColor;
		for (int i = 0; i < glows.Length; i++)
		{
			glows[i].color = tempColor;
		}

		for (int i = 0; i < touchGlows.Length; i++)
		{
			touchGlows[i].color = tempColor;
		}

		tempColor.a = 0.25f;
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].startColor = tempColor;
		}
	}

	public void Reset()
	{
		touched = false;
	}

	public void Touched()
	{
		if (touched == true)
			return;

		touched = true;

		timer = 0f;
		// Touch glows start invisible, keeping the theme RGB in tempColor.
		tempColor.a = 0f;
		for (int i = 0; i < touchGlows.Length; i++)
		{
			touchGlows[i].color = tempColor;
		}
	}

	void LateUpdate()
	{
		// Unlike CheckPoint, the idle pulse keeps running after a touch.
		UpdateGlows();

		if (touched)
		{
			UpdateTouched();
		}

		checkersOffset.x -= Timers.GameDT * 0.25f;
		checkersOffset.y += Timers.GameDT * 0.25f;
		// In Unity, assigning through .material gives this renderer its own material copy. The
		// offset scrolls diagonally at 0.25 per second of game time.
		checkers.material.mainTextureOffset = checkersOffset;
	}

	void UpdateGlows()
	{
		glowTimer += Timers.GameDT;
		if (glowTimer > 1)
			glowTimer -= 1;

		for (int i = 0; i < glows.Length; i++)
		{
			// Same phase-shifted pulse as CheckPoint, but widening to 3.
			tempFloat = (glowTimer + (float)i / glows.Length) % 1f;
			tempColor.a = (1f - tempFloat) * 0.25f;
			glows[i].color = tempColor;
			scale.x = tempFloat * 3f;
			glows[i].transform.localScale = scale;
		}
	}

	void UpdateTouched()
	{
		timer += Timers.GameDT * 3;

		for (int i = 0; i < touchGlows.Length; i++)
		{
			tempFloat = Mathf.Clamp01(timer - i * 0.5f);
			tempColor.a = (1f - tempFloat) * 0.75f;
			touchGlows[i].color = tempColor;
			// Touch glows start at width 1 and reach 3.5 as they fade out from alpha 0.75.
			scale.x = 1f + tempFloat * 2.5f;
			touchGlows[i].transform.localScale = scale;
		}
	}
}
