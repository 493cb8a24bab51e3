/*
 * A plain value pairing an integer piece index with a 2D local position.
 */
using UnityEngine;

public struct DeathPoint
{
	public int pieceIndex;
	public Vector2 localPos;
}
