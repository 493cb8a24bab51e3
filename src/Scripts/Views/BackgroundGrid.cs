/*
 * Scrolls a background material by feeding an accumulated offset, usually negative, into its
 * shader each LateUpdate; SpeedIn starts a fast scroll that decays back to the normal speed.
 */
using UnityEngine;

public class BackgroundGrid : MonoSingleton<BackgroundGrid>
{
	private MeshRenderer meshRenderer;

	private float timer;

	private bool speedingIn;

	private float maxOffset;

	public float speedMultipler = 1f;

	public float normalSpeed = -0.5f;

	public float speedInSpeed = -5f;

	public float speedInDamping = 0.5f;

	protected override void Awake()
	{
		base.Awake();
		meshRenderer = GetComponent<MeshRenderer>();
		speedMultipler = normalSpeed;
		maxOffset = -10f * meshRenderer.sharedMaterial.GetFloat("_Stretch");
	}

	private void LateUpdate()
	{
		timer += Timers.UIDT * speedMultipler;
		meshRenderer.sharedMaterial.SetFloat("_Offset", timer);
		if (speedingIn)
		{
			// With the defaults the speed halves each frame: -5, -2.5, -1.25, -0.625, then
			// -0.3125, which is at or above -0.5 and snaps back to normal.
			speedMultipler *= speedInDamping;
			if (speedMultipler >= normalSpeed)
			{
				speedMultipler = normalSpeed;
				speedingIn = false;
			}
		}

		// Wraps by adding 20 times _Stretch; with _Stretch 1, an offset of -10.2 becomes 9.8.
		if (timer < maxOffset)
		{
			timer -= maxOffset * 2f;
		}
	}

	public void SpeedIn()
	{
		speedingIn = true;
		speedMultipler = speedInSpeed;
	}
}
