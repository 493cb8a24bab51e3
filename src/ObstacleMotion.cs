/// <summary>
/// How an obstacle moves: not at all, rotating, moving, or both.
/// </summary>
public enum ObstacleMotion
{
    DoNothing,
    Rotate,
    Move,
    MoveAndRotate
}
