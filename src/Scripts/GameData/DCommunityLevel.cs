/// <summary>
/// Set level with a community unlock type and a cost for that unlock.
/// </summary>
public class DCommunityLevel : DSetLevel
{
    public enum eUnlockType
    {
        CommunityPickups,
        CommunityDeaths,
        CommunityBounces,
        CommunityDistance
    }

    public eUnlockType unlockType;
    public int unlockCost;
}
