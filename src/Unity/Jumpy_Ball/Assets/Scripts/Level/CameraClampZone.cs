/*
 * Box area that limits the game camera. Any collider staying inside registers the zone with
 * GameCamera, and leaving unregisters it if it is still the active zone.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class CameraClampZone : MonoBehaviour
{
	public BoxCollider2D BoxCollider { get; private set; }

	public bool clampPositiveX;
	public bool clampNegativeX;
	public bool clampPositiveY;
	public bool clampNegativeY;

	void Awake()
	{
		BoxCollider = GetComponent<BoxCollider2D>();
	}

	void OnTriggerStay2D(Collider2D c)
	{
		GameCamera.SetCameraClampZone(this);
	}

	void OnTriggerExit2D(Collider2D c)
	{
		GameCamera.UnsetCameraClampZone(this);
	}


}
