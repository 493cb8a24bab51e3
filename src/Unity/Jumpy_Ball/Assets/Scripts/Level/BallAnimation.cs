/*
 * Drives the Animator's idle blink and win pose. LateUpdate counts a timer down on UI or game time
 * depending on isInUI, and Reset clears Win.
 */
using UnityEngine;

public class BallAnimation : MonoBehaviour
{
	public bool isInUI;

	Animator anim;
	int blinkHash;
	float blinkTimer;
	int winHash;

	protected virtual void Awake()
	{
		anim = GetComponent<Animator>();
		blinkHash = Animator.StringToHash("Blink");
		// The first blink comes after 3–5 s.
		blinkTimer = Random.Range(3f, 5f);
		winHash = Animator.StringToHash("Win");
	}

	public virtual void Reset()
	{
		anim.SetBool(winHash, false);
	}

	protected virtual void LateUpdate()
	{
		if (isInUI)
		{
			blinkTimer -= Timers.UIDT;
		}
		else
		{
			blinkTimer -= Timers.GameDT;
		}

		if (blinkTimer <= 0)
		{
			// Adding keeps any overshoot; later blinks come 2–10 s apart.
			blinkTimer += Random.Range(2f, 10f);
			anim.SetTrigger(blinkHash);
		}
	}


	public void PlayWinAnim()
	{
		anim.SetBool(winHash, true);
	}
}
