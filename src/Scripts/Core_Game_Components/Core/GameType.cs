/// <summary>
/// Names the nine kinds of game, as plain values with no data attached.
/// </summary>
public enum GameType
{
    SetLevel,
    CommunitySetLevel,
    Marathon,
    DailySetLevel,
    DailyEndless,
    MinimumBounces,
    Switching,
    Survival,
    ColorMatch
}
