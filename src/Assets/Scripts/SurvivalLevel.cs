/*
 * Runs a timed survival mode with no track pieces: PostRestart places the ball at the origin, and
 * Update adds game time to ScoreManager.CurrentTime while the game is neither paused nor frozen.
 * Start creates one disabled instance of each survival obstacle prefab as a pool. Update spawns
 * from the pool on a random timer, up to a cap that grows with time, and squeezes a random wall on
 * a second timer. PreRestart resets the counters and disables the pool, and ObstacleDespawned
 * lowers the live count.
 */
using UnityEngine;

public class SurvivalLevel : LevelCommon
{
    [SerializeField]
    private Transform deathPointsContainer;
    [SerializeField]
    private Transform obstaclesContainer;
    /// <summary>
    /// Pool holding one instance per survival obstacle prefab; an active object counts as in play.
    /// </summary>
    private SurvivalObstacle[] obstacles;
    [SerializeField]
    private int maxObstacles;
    [SerializeField]
    private int obstaclesCount;
    private float nextObstacleTimer;
    private float obstacleSpeedMultiplyer;

    [SerializeField]
    private SurvivalWall[] walls;
    private float wallSqueezeTimer;

    protected override void Start()
    {
        GameType = GameType.Survival;
        base.Start();

        obstacles = new SurvivalObstacle[MonoSingleton<Assets>.Instance.survivalObstacles.Length];
        for (int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i] = Instantiate(MonoSingleton<Assets>.Instance.survivalObstacles[i]);
            obstacles[i].transform.SetParent(obstaclesContainer);
            obstacles[i].transform.localPosition = Vector3.zero;
            obstacles[i].transform.localScale = Vector3.one;
            obstacles[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the counters before base.PreRestart runs with a forced full reset, then clears the
    /// level. Two obstacles are allowed at first, the first spawn check comes after 1 second and
    /// the first squeeze after 5.
    /// </summary>
    protected override void PreRestart(bool fullReset)
    {
        maxObstacles = 2;
        obstaclesCount = 0;
        nextObstacleTimer = 1f;
        wallSqueezeTimer = 5f;

        fullReset = true;
        base.PreRestart(fullReset);

        UnloadSurvivalLevel();
    }

    protected override void PostRestart()
    {
        for (int i = 0; i < walls.Length; i++)
        {
            walls[i].Reset();
        }

        base.PostRestart();

        ball.transform.position = Vector3.zero;
        GameCam.UpdateCamera();
    }

    private void UnloadSurvivalLevel()
    {
        // Destroy is deferred to the end of the frame, so childCount stays stable and indexing by
        // i reaches every child.
        for (int i = 0; i < deathPointsContainer.childCount; i++)
        {
            Destroy(deathPointsContainer.GetChild(i).gameObject);
        }

        if (obstacles != null)
        {
            for (int i = 0; i < obstacles.Length; i++)
            {
                obstacles[i].gameObject.SetActive(false);
            }
        }
    }

    protected override void GetDeathPointPos()
    {
        SpawnDeathPoint(deathPointsContainer, ball.transform.position);
    }

    protected override float GetDeathPieceLocalY()
    {
        return ball.transform.position.y;
    }
    protected override void ConvertPickupsToCoins(bool didWin)
    {
    }

    protected override void Update()
    {
        base.Update();

        if (!IsPaused && !FrozenUntilInput)
        {
            ScoreManager.CurrentTime += Timers.GameDT;
            CheckObstacles();
            CheckWallSqueeze();
        }
    }

    private void CheckObstacles()
    {
        nextObstacleTimer -= Timers.GameDT;
        if (nextObstacleTimer <= 0f)
        {
            // The cap and the speed scale with elapsed time: at 20 seconds the cap is floor(5) + 2
            // = 7 and the multiplier is 1.5. The timer is refilled even when the cap blocks a
            // spawn.
            maxObstacles = Mathf.FloorToInt(ScoreManager.CurrentTime * 2.5f * 0.1f) + 2;
            obstacleSpeedMultiplyer = 1f + ScoreManager.CurrentTime * 2.5f * 0.01f;
            nextObstacleTimer = Random.Range(1f, 5f);
            if (obstaclesCount < maxObstacles)
            {
                SpawnObstacle();
            }
        }
    }

    /// <summary>
    /// Starts at a random pool slot and walks down, wrapping to the end, until it finds an inactive
    /// obstacle. If it returns to the start slot, every obstacle is active and nothing spawns.
    /// </summary>
    private void SpawnObstacle()
    {
        int index = 0;
        int startIndex = index = Random.Range(0, obstacles.Length);
        while (obstacles[index].gameObject.activeSelf)
        {
            index--;
            if (index < 0)
            {
                index = obstacles.Length - 1;
            }
            if (index == startIndex)
            {
                return;
            }
        }

        obstacles[index].Reset(obstacleSpeedMultiplyer);
        obstaclesCount++;
    }

    /// <summary>
    /// When the last live obstacle leaves, a replacement spawns at once instead of waiting for the
    /// timer.
    /// </summary>
    public void ObstacleDespawned()
    {
        obstaclesCount--;
        if (obstaclesCount == 0)
        {
            SpawnObstacle();
        }
    }

    private void CheckWallSqueeze()
    {
        wallSqueezeTimer -= Timers.GameDT;
        if (wallSqueezeTimer <= 0)
        {
            // Random.Range(0, 6) yields 0 to 5, so the squeeze amount is 0, 0.2 and so on up to
            // 1.0; the second argument grows with the obstacle speed multiplier.
            walls[Random.Range(0, walls.Length)].SetSqueezeAmount(Random.Range(0, 6) * 0.2f, 0.05f + obstacleSpeedMultiplyer);
            wallSqueezeTimer = Random.Range(1f, 5f);
        }
    }

    /// <summary>
    /// This mode has no distance track, so both progress queries report 0.
    /// </summary>
    public override float GetTotalDistance()
    {
        return 0;
    }

    public override float GetCurrentDistancePercent()
    {
        return 0;
    }
}
