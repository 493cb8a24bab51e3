/*
 * Sets the object's local X scale each frame from a curve sampled with unscaled time, so the spin
 * keeps going whatever the time scale.
 */
using UnityEngine;

public class CoinSpin : MonoBehaviour
{

    static Vector3 tempScale;


    private void Update()
    {
        tempScale = transform.localScale;
        tempScale.x = Data.Curves.CoinSpin.curves[0].Evaluate(Time.unscaledTime / Data.Curves.CoinSpin.inDuration);
        transform.localScale = tempScale;
    }

}
