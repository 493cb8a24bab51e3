/*
 * Slides a wall between a start and a squeezed position. SetSqueezeAmount picks a clamped target
 * and a direction, and Update moves the current amount toward the target at the given speed until
 * it arrives.
 */
using UnityEngine;

public class SurvivalWall : MonoBehaviour
{
    [SerializeField] Vector2 startPos;
    [SerializeField] Vector2 squeezePos;

    float squeezeTarget = 0;
    float currentSqueeze = 0;
    bool squeezing = false;
    bool forward;
    float speed;

    public void Reset()
    {
        squeezeTarget = 0;
        currentSqueeze = 0;
        squeezing = false;
        SetPos();
    }

    public void SetSqueezeAmount(float normSqueezeAmount, float speed)
    {
        // Clamped so the lerp in SetPos never extrapolates past either end.
        squeezeTarget = Mathf.Clamp01(normSqueezeAmount);
        forward = squeezeTarget > currentSqueeze;
        squeezing = true;
        this.speed = speed;
    }

    private void Update()
    {
        if (squeezing)
        {
            if (forward)
            {
                currentSqueeze += Timers.GameDT * speed;

                // Overshoot is clamped to the target, which also ends the squeeze.
                if (currentSqueeze > squeezeTarget)
                {
                    currentSqueeze = squeezeTarget;
                    squeezing = false;
                }
            }
            else
            {
                currentSqueeze -= Timers.GameDT * speed;

                if (currentSqueeze < squeezeTarget)
                {
                    currentSqueeze = squeezeTarget;
                    squeezing = false;
                }
            }
            SetPos();
        }
    }

    void SetPos()
    {
        // 0 is the start position and 1 is the squeeze position; 0.5 puts the wall halfway.
        transform.position = Vector2.Lerp(startPos, squeezePos, currentSqueeze);
    }
}
