/*
 * Keeps every pulse button in step. The state is static and shared, so the first instance whose
 * LateUpdate runs in a frame computes one scale, and every instance copies it.
 */
using UnityEngine;

public class PulseButton : MonoBehaviour
{
    static AnimationCurve curve;
    static float speed;

    static int frame;
    static Vector3 scale;

    void Awake()
    {
        if (curve == null)
        {
            curve = Data.Curves.PulsingButton.GetCurve("Scale");
            speed = 1 / Data.Curves.PulsingButton.inDuration;
        }
    }

    void LateUpdate()
    {
        if (frame != Time.frameCount)
        {
            frame = Time.frameCount;
            // A curve value of 1 gives scale 1 + 0.1 = 1.1. Since speed is 1 / inDuration, the
            // curve advances one unit per inDuration seconds of UI time.
            scale = Vector3.one * (1 + 0.1f * curve.Evaluate(Timers.UITime * speed));
        }
        transform.localScale = scale;
    }
}
