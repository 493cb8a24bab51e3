/*
 * Themed checkpoint gate. RefreshTheme colors the line, glows and particles. LateUpdate loops an
 * idle glow pulse until Touched hides the line, disables the collider and particles and plays a
 * one-shot expanding glow. Reset restores the untouched state.
 */
using UnityEngine;

public class CheckPoint : ThemedElement
{
	[SerializeField] SpriteRenderer line;
	[SerializeField] SpriteRenderer[] glows;
	[SerializeField] ParticleSystem[] particles;

	BoxCollider2D boxCollider;

	public int checkpointIndex {
		get;
		set;
	}

	bool touched;
	float timer;

	/// <summary>
	/// Scratch values; tempColor keeps the theme RGB from RefreshTheme, and the update methods
	/// change only its alpha.
	/// </summary>
	float tempFloat;
	Color tempColor;
	Vector3 scale = Vector3.one;

	protected override bool GetGraphic()
	{
		// Only caches the collider that Reset and Touched toggle.
		boxCollider = GetComponent<BoxCollider2D>();
		return true;
	}

	public override void RefreshTheme()
	{
		tempColor = DTheme.Current.GetColorForTheme(element);
		line.color = tempColor;
		for (int i = 0; i < glows.Length; i++)
		{
			glows[i].color = tempColor;
		}

		tempColor.a = 0.25f;
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].startColor = tempColor;
		}
	}

	public void Reset()
	{
		checkpointIndex = -1;
		touched = false;
		boxCollider.enabled = true;
		line.enabled = true;
		for (int i = 0; i < particles.Length; i++) {
			particles[i].gameObject.SetActive(true);
		}
	}

	public void Touched()
	{
		// Repeated touches do not restart the glow.
		if (touched == true)
			return;

		touched = true;
		boxCollider.enabled = false;
		line.enabled = false;

		timer = 0f;
		for (int i = 0; i < particles.Length; i++) {
			particles[i].gameObject.SetActive(false);
		}

	}

	void LateUpdate()
	{
		if (!touched)
		{
			UpdateIdle();
		}
		else
		{
			UpdateTouched();
		}
	}

	void UpdateIdle()
	{
		timer += Timers.GameDT;
		if (timer > 1)
			timer -= 1;

		for (int i = 0; i < glows.Length; i++)
		{
			// Each glow is phase-shifted by i/n. Example: two glows, timer 0.7: glow 0 at 0.7 has
			// alpha 0.075 and width 1.4; glow 1 at 0.2 has alpha 0.2 and width 0.4.
			tempFloat = (timer + (float)i / glows.Length) % 1f;
			tempColor.a = (1f - tempFloat) * 0.25f;
			glows[i].color = tempColor;
			scale.x = tempFloat * 2f;
			glows[i].transform.localScale = scale;
		}
	}

	void UpdateTouched()
	{
		timer += Timers.GameDT * 3;

		for (int i = 0; i < glows.Length; i++)
		{
			// Runs at triple speed, with each glow starting 0.5 later. Each fades from 0.75 to 0
			// while widening to 2.5, then stays clamped at invisible.
			tempFloat = Mathf.Clamp01(timer - i * 0.5f);
			tempColor.a = (1f - tempFloat) * 0.75f;
			glows[i].color = tempColor;
			scale.x = tempFloat * 2.5f;
			glows[i].transform.localScale = scale;
		}
	}
}
