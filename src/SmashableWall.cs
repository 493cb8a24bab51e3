/*
 * A breakable wall that counts hits with a 0.15-second debounce, swaps to cracked materials, and
 * deactivates itself after GameSettings.HitsToSmashWall hits. Reset puts the collider into trigger
 * mode when a single hit breaks the wall, so the ball passes through instead of bouncing.
 * Collision and trigger callbacks both feed the same hit check.
 */
using UnityEngine;

public class SmashableWall : MonoBehaviour
{
    MeshRenderer meshRenderer;
    Collider2D col;
    int BouncesCount;
    float lastCollisionTime;

    private void Awake()
    {
        col = GetComponent<Collider2D>();
        col.isTrigger = false;
        meshRenderer = GetComponent<MeshRenderer>();
        Reset();
    }

    public void Reset()
    {
        BouncesCount = 0;
        // With one required hit the collider becomes a trigger, so the break is counted through
        // the trigger callbacks instead of a bounce.
        if (GameSettings.HitsToSmashWall <= 1)
        {
            col.isTrigger = true;
        }
        else
        {
            col.isTrigger = false;
        }
    }

    void OnCollisionExit2D(Collision2D c)
    {
        CheckWallHit();
    }

    void OnCollisionStay2D(Collision2D c)
    {
        CheckWallHit();
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        CheckWallHit();
    }

    void OnTriggerStay2D(Collider2D c)
    {
        CheckWallHit();
    }

    void CheckWallHit()
    {
        //Only allow for 1 increment every 0.15 seconds, this will stop crazy 50 bounce scores.
        if (Time.time - lastCollisionTime < 0.15f) return;
        BouncesCount++;
        lastCollisionTime = Time.time;
        UpdateTexture();

        // Breaking plays the broken sound and full-size particles; a non-breaking hit plays the
        // normal sound and half-size particles.
        if (BouncesCount >= GameSettings.HitsToSmashWall)
        {
            Data.AudioSet.Bounce_Smashy_Broken.PlayRandomSound();
            Smash();
            LevelCommon.CurrentLevel.SpawnSmashParticles(transform, 1f);
        }
        else
        {
            Data.AudioSet.Bounce_Smashy.PlayRandomSound();
            LevelCommon.CurrentLevel.SpawnSmashParticles(transform, 0.5f);
        }
    }

    public void Smash()
    {
        // The count and trigger mode are restored before the wall is hidden, so reactivating it
        // starts fresh.
        Reset();
        gameObject.SetActive(false);
    }

    void UpdateTexture()
    {
        // Counts above 2 leave the material as it is.
        switch (BouncesCount)
        {
            case 0: meshRenderer.sharedMaterial = Assets.Instance.smashyWallMaterialClean;break;
            case 1: meshRenderer.sharedMaterial = Assets.Instance.smashyWallMaterialCracked; break;
            case 2: meshRenderer.sharedMaterial = Assets.Instance.smashyWallMaterialVCracked; break;
        }

    }
}
