/*
 * Asset that lists hand-placed marathon pieces by index and supplies a fixed seed;
 * TryGetPiecePrefab returns null past the list's end, so callers can generate a piece instead.
 */
using UnityEngine;

public class MarathonModePieces : ScriptableObject
{
    [SerializeField]
    private LevelPiece[] levelPieces;
    [SerializeField, HideInInspector]
    private int manuallyEditedTo = 0;

    public int Seed
    {
        get { return -314159265; }
    }

    public LevelPiece TryGetPiecePrefab(int pieceIndex)
    {
        if (pieceIndex < levelPieces.Length)
        {
            return levelPieces[pieceIndex];
        }
        return null;
    }
}
