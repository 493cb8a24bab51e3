/*
 * Shows a single ball as a kinematic preview child at a fixed offset and scale, turns it to face
 * along its on-screen motion, and grows its trail once OnFirstbounce is called. AnimateIn and
 * AnimateOut play the host animator's bounce clips, and AnimateOut also shrinks the trail.
 * TransitionOut fades the cached sprites and the trail toward transparent, and OnEnable restores
 * full opacity. OnCompelte sets the game time scale to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomisePreviewBall : MonoBehaviour
{
	public Animator animator;

	public bool isAnimating;

	public Ball ball;

	protected Vector3 lastPos;

	public float scale = 1.5f;

	public Vector3 offset = new Vector3(0f, 3f, 1f);

	public float initialTrailTime = 0.01f;

	public float trailTime = 0.3f;

	public float extendSpeed = 2f;

	public float outExtendSpeed = 20f;

	private List<SpriteRenderer> sprites;

	private bool transitioningOut;

	private bool canExtendTrail;

	private bool animatingOut = true;

	/// <summary>
	/// Destroys any previous ball, then starts the new one with a near-zero trail time, UI trail
	/// width and physics off; lastPos is reset so the first rotation frame sees no jump.
	/// </summary>
	public void SetBall(Ball newBall)
	{
		canExtendTrail = false;
		animatingOut = false;
		if (ball != null)
		{
			Object.Destroy(ball.gameObject);
		}

		ball = newBall;
		ball.transform.SetParent(transform);
		ball.transform.localPosition = offset;
		ball.transform.localScale = Vector3.one * scale;
		ball.GetComponentInChildren<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
		ball.trailTime = initialTrailTime;
		ball.trailRenderer.time = initialTrailTime;
		ball.trailRenderer.endWidth = ball.trailUISize;
		ball.trailRenderer.startWidth = ball.trailUISize;
		ball.trailRenderer.transform.localPosition = new Vector3(0f, 0f, 10f);
		ball.ballRigidBody.isKinematic = true;
		lastPos = ball.transform.position;
		// Cached so TransitionOut can fade the same renderers that OnEnable later restores.
		sprites = new List<SpriteRenderer>(ball.GetComponentsInChildren<SpriteRenderer>());
	}

	private void OnEnable()
	{
		transitioningOut = false;
		if (sprites != null)
		{
			foreach (SpriteRenderer sprite in sprites)
			{
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f);
			}
		}
	}

	public void OnFirstbounce()
	{
		canExtendTrail = true;
	}

	private void Update()
	{
		if (ball != null)
		{
			if (!transitioningOut)
			{
				Vector3 movement = ball.transform.position - lastPos;
				if (ball.rotateWithVelocity)
				{
					// Aims opposite to this frame's movement vector, plus the ball's rotation
					// offset, turning at most 750 degrees per second of game time.
					float z = Mathf.MoveTowardsAngle(ball.transform.localEulerAngles.z, Mathf.Atan2(0f - movement.y, 0f - movement.x) * Mathf.Rad2Deg + ball.velocityRotateOffset, 750f * Timers.GameDT);
					ball.transform.localEulerAngles = new Vector3(0f, 0f, z);
				}

				lastPos = ball.transform.position;
				if (canExtendTrail)
				{
					// Eases toward trailTime; at 60 fps with extendSpeed 2, about 3% of the
					// remaining gap closes each frame.
					ball.trailRenderer.time = Mathf.Lerp(ball.trailRenderer.time, trailTime, Timers.GameDT * extendSpeed);
				}
			}

			if (animatingOut)
			{
				ball.trailRenderer.time = Mathf.Lerp(ball.trailRenderer.time, 0f, Timers.UIDT * outExtendSpeed);
			}

			if (transitioningOut)
			{
				foreach (SpriteRenderer sprite in sprites)
				{
					float a = Mathf.Lerp(sprite.color.a, 0f, Timers.UIDT * 20f);
					sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, a);
				}

				ball.trailRenderer.time = Mathf.Lerp(ball.trailRenderer.time, 0f, Timers.UIDT * 20f);
			}
		}
	}

	public void TransitionOut()
	{
		transitioningOut = true;
	}

	public void AnimateIn()
	{
		ball.trailRenderer.Clear();
		ball.isInUI = true;
		isAnimating = true;
		animatingOut = false;
		animator.Play("bounceIn", 0, 0f);
	}

	public void AnimateOut()
	{
		isAnimating = true;
		animatingOut = true;
		animator.Play("bounceOut", 0, 0f);
	}

	public void OnCompelte()
	{
		isAnimating = false;
		Timers.GameTimeScale = 0f;
	}
}
