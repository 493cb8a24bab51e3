/// <summary>
/// Set level that also carries a target bounce count.
/// </summary>
public class DMinimumBounceLevel : DSetLevel
{
    public int bounceTarget;
}
