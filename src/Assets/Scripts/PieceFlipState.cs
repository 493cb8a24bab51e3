/// <summary>
/// How a piece is mirrored: not, horizontally, vertically, or both.
/// </summary>
public enum PieceFlipState
{
    NotFlipped,
    FlipHor,
    FlipVert,
    FlipBoth
}
