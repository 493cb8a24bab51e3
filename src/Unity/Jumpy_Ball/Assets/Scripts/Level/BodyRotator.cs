/*
 * Pins this object's world rotation to zero every frame, whatever its parent does.
 */
using UnityEngine;

public class BodyRotator : MonoBehaviour
{
    private void Update() {
        transform.eulerAngles = Vector3.zero;
    }
}
