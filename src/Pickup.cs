/*
 * A data-only component carrying a piece index and a pickup index.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    public int PieceIndex { get; set; }
    public int PickupIndex { get; set; }
}
