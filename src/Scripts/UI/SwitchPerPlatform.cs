/*
 * Sets this object's Image sprite to droidSprite on wake; requires an Image component.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchPerPlatform : MonoBehaviour 
{
	[SerializeField] private Sprite droidSprite = null;
	[SerializeField] private Sprite iosSprite = null;

	private void Awake()
	{
		GetComponent<Image>().sprite = droidSprite;
	}
}
