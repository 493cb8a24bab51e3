// The set-level pickups by their index, as ScoreManager counts them
public static class PickupType
{
    /// <summary>
    /// Each value is an index, so changing one shifts which count it reads.
    /// </summary>
    public const int Juice = 0;
    public const int Star = 1;
    public const int WaterDroplet = 2;
}
