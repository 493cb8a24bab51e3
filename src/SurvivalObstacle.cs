/*
 * A survival-mode obstacle that re-randomises its size, speed sign, offset and orientation on
 * every Reset. It reuses the base mover by re-running Start and snapping to the first point.
 * Instead of reversing at a path end, it deactivates itself and reports the despawn to the
 * survival level.
 */
using UnityEngine;

public class SurvivalObstacle : Obstacle {

    float initialSpeed;
    [SerializeField] bool canHorizontalOffset;
    [SerializeField] bool canVerticalOffset;
    [SerializeField] float scaleMin = 2;
    [SerializeField] float scaleMax = 4;


    private void Awake()
    {
        initialSpeed = speed;
        path.GetComponent<MeshRenderer>().enabled = false;
    }

    public void Reset(float speedMultiplyer)
    {
        if (!gameObject.activeSelf) gameObject.SetActive(true);

        shape.localScale = Vector3.one * Random.Range(scaleMin, scaleMax);
        // The random sign decides the travel direction, because Start reads the sign of speed.
        speed = initialSpeed * (Random.value > 0.5f ? speedMultiplyer : -speedMultiplyer);

        if (canHorizontalOffset || canVerticalOffset)
        {
            Vector3 rand = Vector3.zero;
            if (canHorizontalOffset)
            {
                rand.x = Random.Range(-9f, 9f);
            }
            if (canVerticalOffset)
            {
                rand.y = Random.Range(-6f, 6f);
            }
            // Any axis that is not allowed to offset stays at 0, which recentres it.
            transform.localPosition = rand;
        }

        transform.eulerAngles = new Vector3(0, 0, Random.value > 0.5f ? 90 : 0);
        // Start must run again so direction and start index follow the new speed, and SnapToTarget
        // then places the shape on that first point.
        Start();
        SnapToTarget();
    }

    protected override void InvertPath(bool atEnd)
    {
        gameObject.SetActive(false);
        (LevelCommon.CurrentLevel as SurvivalLevel).ObstacleDespawned();
    }
}
