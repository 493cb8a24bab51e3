/*
 * A pickup's saved piece and position; instance and collected are runtime-only.
 */
using System;
using UnityEngine;

[Serializable]
public class SetLevelPickups
{
    public int pieceIndex = -99;
    public Vector2 localPos;

    [NonSerialized]
    public Pickup instance;
    [NonSerialized]
    public bool collected;
}
