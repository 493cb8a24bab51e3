/*
 * One placed level piece: its prefab, flip state and obstacle flags.
 */
using System;

[Serializable]
public class LevelSetPiece
{
    public LevelPiece piecePrefab;
    public PieceFlipState flipState;
    public int obstaclesFlag;
}
