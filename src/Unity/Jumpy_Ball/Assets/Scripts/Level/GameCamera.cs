/*
 * Moves an orthographic camera to follow a Rigidbody2D target. Each UpdateCamera call reads the
 * ball's position and velocity and builds a clamped, smoothed look-ahead. The target comes from
 * the level piece, free follow or an active CameraClampZone. SetPosition then clamps x, applies
 * the ad-banner offset, eases and adds shake. Reset makes the next update snap. Clamp zones
 * register through static methods on the single instance, which turns the box edges into limits
 * inset from each side.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class GameCamera : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the static clamp-zone methods go through it.
	/// </summary>
	public static GameCamera Instance { get { return instance; } }
	static GameCamera instance;

	Camera cam;

	LevelPiece currentPiece;

	Rigidbody2D ball;
	Vector3 ballPos;
	Vector3 lastCamPos;
	Vector3 targetPos;
	Vector3 finalPos;
	Vector3 cameraPos;
	Vector3 velOffset;
	Vector3 smoothVel;

	bool snapPos;
	[HideInInspector] public float minPosClamp;
	[HideInInspector] public float maxPosClamp;

	public Background Background { get; private set; }

	public float initialSize;
	float adBannerHeightOffset;

	float screenShakeIntensity;
	float screenShakeFalloff = 1f;

	public float aspect {
		// Example: an aspect of 1.7777 reads as 1.78.
		get { return (float)System.Math.Round(cam.aspect, 2); }
	}

	CameraClampZone clampZone;
	bool clampedHor;
	bool clampedVert;
	public float clampPosX;
	public float clampNegX;
	public float clampPosY;
	public float clampNegY;

	void Awake()
	{
		instance = this;

		cam = GetComponent<Camera>();
		initialSize = cam.orthographicSize;
		Background = GetComponentInChildren<Background>();
	}

	public void Reset(Ball ball)
	{
		SetTarget(ball.ballRigidBody);

		clampZone = null;
		// The next UpdateCamera jumps straight to the ball instead of easing.
		snapPos = true;
		screenShakeIntensity = 0f;

		// The x limits start at the full float range until set from outside.
		minPosClamp = float.MinValue;
		maxPosClamp = float.MaxValue;
		targetPos = ballPos = ball.transform.position;
		velOffset = smoothVel = Vector3.zero;

		if (MonoSingleton<UIScreenManager>.IsInstantiated && !Data.Iap.RemoveAds.IsPurchased)
		{
			// With ads showing, the view grows by 1 and the camera center drops 1.25.
			SetCamOrthographicSize(initialSize + 1f);
			adBannerHeightOffset = -1.25f;
		}
		else
		{
			SetCamOrthographicSize(initialSize);
			adBannerHeightOffset = 0f;
		}
	}

	public void SetTarget(Rigidbody2D target)
	{
		ball = target;
	}

	public void SetScreenshake(float intensity, float duration)
	{
		screenShakeIntensity = intensity;
		// Falloff is intensity per second. Example: 0.5 over 0.25 s gives 2/s, subtracted using
		// unscaled time so shake fades even when game time is slowed.
		screenShakeFalloff = intensity / duration;
	}

	public Vector3 GetPredictedBallPosition()
	{
		return ballPos + smoothVel;
	}

	public void SetCamOrthographicSize(float size)
	{
		Debug.Log("SET CAM SIZE "+size);
		cam.orthographicSize = size;
	}

	public void UpdateCamera(LevelPiece piece = null)
	{
		lastCamPos = targetPos;

		ballPos = ball.position;
		// Look-ahead is clamped to ±5 per axis; example: velocity (12,-3) gives (5,-3).
		velOffset.x = Mathf.Clamp(ball.velocity.x, -5f, 5f);
		velOffset.y = Mathf.Clamp(ball.velocity.y, -5f, 5f);

		// Eases 2% per call scaled by GameTimeScale, so at scale 0 the look-ahead holds.
		smoothVel = Vector3.Lerp(smoothVel, velOffset, 0.02f * Timers.GameTimeScale);

		if (snapPos)
		{
			snapPos = false;

			// The snap path zeroes the look-ahead and takes the transform's position.
			targetPos = ball.transform.position;
			smoothVel = Vector3.zero;
			SetPosition(snap: true);
		}
		else
		{
			if (currentPiece != piece)
				currentPiece = piece;

			if (piece == null)
				targetPos = ballPos + smoothVel;
			else if (clampZone == null)
				piece.GetCameraPos(ref targetPos, ballPos.x + smoothVel.x);
			else
			{
				targetPos = ballPos + smoothVel;

				// A side starts clamping only after the target crosses its limit from inside.
				// Example: clampPosX 10, last 9.8, target 10.3: this call only sets clampedHor,
				// and later targets are held at 10.
				if (clampedHor) {
					if (clampZone.clampPositiveX && targetPos.x > clampPosX)
						targetPos.x = clampPosX;
					else if (clampZone.clampNegativeX && targetPos.x < clampNegX)
						targetPos.x = clampNegX;
				}
				else {
					if (clampZone.clampPositiveX && lastCamPos.x < clampPosX && targetPos.x >= clampPosX)
						clampedHor = true;
					if (clampZone.clampNegativeX && lastCamPos.x > clampNegX && targetPos.x <= clampNegX)
						clampedHor = true;
				}

				if (clampedVert) {
					if (clampZone.clampPositiveY && targetPos.y > clampPosY)
						targetPos.y = clampPosY;
					else if (clampZone.clampNegativeY && targetPos.y < clampNegY)
						targetPos.y = clampNegY;
				}
				else {
					if (clampZone.clampPositiveY && lastCamPos.y < clampPosY && targetPos.y >= clampPosY)
						clampedVert = true;
					if (clampZone.clampNegativeY && lastCamPos.y > clampNegY && targetPos.y <= clampNegY)
						clampedVert = true;
				}
			}

			SetPosition(snap: false);
		}
	}

	void SetPosition(bool snap)
	{
		// Only x is limited here.
		if (targetPos.x < minPosClamp)
			targetPos.x = minPosClamp;
		else if (targetPos.x > maxPosClamp)
			targetPos.x = maxPosClamp;

		finalPos = targetPos;
		finalPos.z = transform.position.z;
		finalPos.y += adBannerHeightOffset;

		if (snap)
		{
			// On the snap path smoothVel was just zeroed, so this adds nothing there.
			finalPos += smoothVel;
		}
		else
		{
			// Eases 5% per call from the last unshaken position.
			finalPos.x = Mathf.Lerp(cameraPos.x, finalPos.x, 0.05f * Timers.GameTimeScale);
			finalPos.y = Mathf.Lerp(cameraPos.y, finalPos.y, 0.05f * Timers.GameTimeScale);
		}
		// Stored before shake so the jitter does not feed back into the easing.
		cameraPos = finalPos;

		if (screenShakeIntensity > 0f)
		{
			finalPos.x += UnityEngine.Random.Range(-screenShakeIntensity, screenShakeIntensity);
			finalPos.y += UnityEngine.Random.Range(-screenShakeIntensity, screenShakeIntensity);
			screenShakeIntensity -= Time.unscaledDeltaTime * screenShakeFalloff;
		}

		transform.position = finalPos;
	}

	/// <summary>
	/// OnTriggerStay2D calls this on every physics step; recomputing only on a change keeps the
	/// clamp flags from resetting each time.
	/// </summary>
	public static void SetCameraClampZone(CameraClampZone zone) {
		if (instance.clampZone != zone) {
			instance.clampZone = zone;
			instance.CalculateClampPos();
		}
	}

	void CalculateClampPos() {
		// Edges in world units from position plus collider offset, ± half the collider size.
		clampPosX = clampZone.transform.position.x + clampZone.BoxCollider.offset.x + (clampZone.BoxCollider.size.x * 0.5f);
		clampNegX = clampZone.transform.position.x + clampZone.BoxCollider.offset.x - (clampZone.BoxCollider.size.x * 0.5f);
		if (clampPosX < clampNegX) {
			// If the size is negative, both edges collapse to the midpoint. Example: 4 and 2
			// become 3.
			clampPosX = clampNegX = clampPosX + ((clampNegX - clampPosX) * 0.5f);
		}

		clampPosY = clampZone.transform.position.y + clampZone.BoxCollider.offset.y + (clampZone.BoxCollider.size.y * 0.5f);
		clampNegY = clampZone.transform.position.y + clampZone.BoxCollider.offset.y - (clampZone.BoxCollider.size.y * 0.5f);
		if (clampPosY < clampNegY) {
			clampPosY = clampNegY = clampPosY + ((clampNegY - clampPosY) * 0.5f);
		}

		// An axis starts clamped only when the zone clamps both of its sides and the ball lies
		// strictly between them; otherwise it waits for a crossing in UpdateCamera.
		clampedHor = (clampZone.clampNegativeX && ballPos.x > clampNegX && ((clampZone.clampPositiveX && ballPos.x < clampPosX)));
		clampedVert = (clampZone.clampNegativeY && ballPos.y > clampNegY && ((clampZone.clampPositiveY && ballPos.y < clampPosY)));

		// Insets each limit by 0.75 of the orthographic size, with x also scaled by height/width.
		// Example: size 5 on a 1080×1920 screen gives about 6.67 on x and 3.75 on y.
		clampPosX -= (cam.orthographicSize * 0.75f) * ((float)Screen.height / (float)Screen.width);
		clampNegX  += (cam.orthographicSize * 0.75f) * ((float)Screen.height / (float)Screen.width);
		clampPosY -= (cam.orthographicSize * 0.75f);
		clampNegY += (cam.orthographicSize * 0.75f);
	}

	public static void UnsetCameraClampZone(CameraClampZone zone) {
		// Clears only when the exiting zone is the active one, so a late exit from an old zone
		// does not drop a newer zone.
		if (instance.clampZone == zone) {
			instance.clampZone = null;
			instance.clampedHor = false;
			instance.clampedVert = false;
		}
	}
}
