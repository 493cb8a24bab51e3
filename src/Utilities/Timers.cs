/*
 * Wraps Unity's clock: Game values are scaled by GameTimeScale and stop advancing when it is 0,
 * while UI values use unscaled time and keep running.
 */
using UnityEngine;

public static class Timers
{
    public static float GameDT { get { return Time.deltaTime; } }
    public static float UIDT { get { return Time.unscaledDeltaTime; } }
    public static float GameTime { get { return Time.time; } }
    public static float UITime { get { return Time.unscaledTime; } }

    public static float GameTimeScale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
