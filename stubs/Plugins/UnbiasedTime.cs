// Stand-in for the UnbiasedTime plugin (a clock the player cannot cheat by changing the device time): here it is
// the machine's clock. A test may move it by setting offset.
using System;

public class UnbiasedTime
{
    public static UnbiasedTime Instance { get; } = new UnbiasedTime();
    public TimeSpan offset;
    public DateTime Now() => DateTime.Now + offset;
}
