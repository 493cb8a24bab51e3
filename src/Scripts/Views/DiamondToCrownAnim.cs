/*
 * Plays its Animation from the start when shown, and on the first LateUpdate where nothing is
 * playing it hides itself and unhides the game-end screen.
 */
using UnityEngine;

public class DiamondToCrownAnim : MonoBehaviour
{
	private Animation anim;

	private void Awake()
	{
		anim = GetComponent<Animation>();
	}

	public void PlayAnim()
	{
		base.gameObject.SetActive(true);
		anim.Rewind();
		anim.Play();
	}

	private void LateUpdate()
	{
		if (!anim.isPlaying)
		{
			base.gameObject.SetActive(false);
			UIScreenManager.GetMenu<GameEndScreen>(UIMenus.GameEnd).UnHideScreen();
		}
	}

	public void PlayCrownSound()
	{
		Data.AudioSet.UI_CrownAnim.PlayRandomSound();
	}
}
