/*
 * A level mode where the ball must bounce on a moving set of safe walls. Every safe bounce starts
 * a 0.2-second transition and then re-picks which walls are safe. Every fifth bounce raises the
 * difficulty, which shrinks the run of safe walls. Update also counts play time, fades the bouncy
 * wall colour, and spawns one coin pickup at a time after 10 seconds. Restart clears counters and
 * pickups and destroys spawned death points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchingLevel : LevelCommon {

    [SerializeField] protected Transform wallsContainer;
    [SerializeField] protected Transform deathPointsContainer;
    [SerializeField] protected Transform pickupContainer;

	[System.NonSerialized] private SwitchingWall[] walls;
    protected Pickup[] pickupPoints;

    public int difficulty = 0;
    bool inWallTransition = false;

    Pickup currentPickup;
    int coinsCollected = 0;
    public float lastPickupSpawnTime;
    public float timeUntilNextPickup;
    public float minPickupTime;
    public float maxPickupTime;
    
    public MeshRenderer[] cornerWalls;
    static public int bounces = 0;

    protected int lastWallIndex = -1;

	protected override void Start ()
	{
        // ColorMatch levels keep their type; any other type becomes Switching.
        if (GameType != GameType.ColorMatch)
        {
            GameType = GameType.Switching;
        }
		if (walls == null)
		{
			walls = wallsContainer.GetComponentsInChildren<SwitchingWall>();
		}

        pickupPoints = pickupContainer.GetComponentsInChildren<Pickup>();

		base.Start ();
	}

	protected override void PreRestart (bool fullReset)
	{
		// The caller's flag is overridden, so this mode always does a full restart.
		fullReset = true;
        difficulty = 0;
        bounces = 0;
        lastWallIndex = -1;
        inWallTransition = false;
        coinsCollected = 0;
        lastPickupSpawnTime = Timers.GameTime;
        timeUntilNextPickup = Random.Range(minPickupTime, maxPickupTime);
        if (currentPickup != null)
        {
            Destroy(currentPickup.gameObject);
        }

		base.PreRestart (fullReset);

        UnloadSurvivalLevel();
	}
		
	protected override void PostRestart ()
	{
		base.PostRestart ();


        if (GameCam.aspect == 1.33f)
        {
            GameCam.SetCamOrthographicSize(12);
        }
		UpdatedWalls ();

        ball.transform.position = Vector3.zero;
        GameCam.UpdateCamera();
	}

    void UnloadSurvivalLevel()
    {
        for (int i = 0; i < deathPointsContainer.childCount; i++)
        {
            Destroy(deathPointsContainer.GetChild(i).gameObject);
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

	protected override void Update ()
	{
		base.Update ();

		if (!IsPaused && !FrozenUntilInput && !didBallDie)
		{
            ScoreManager.CurrentTime += Timers.GameDT;
		}

        if (inWallTransition)
        {
        	// Eases the shared bouncy material toward the plain wall colour during a transition
        	// and back to the bouncy colour otherwise, at a rate of 5 per second of game time.
        	Assets.Instance.bouncyWallMaterial.color = Color.Lerp(Assets.Instance.bouncyWallMaterial.color, DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_wall), Timers.GameDT * 5);
        }
        else
        {
            Assets.Instance.bouncyWallMaterial.color = Color.Lerp(Assets.Instance.bouncyWallMaterial.color, DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_bouncyWall), Timers.GameDT * 5);
        }

        //Spawn Pickups
        if (!IsPaused && !FrozenUntilInput && ScoreManager.CurrentTime > 10f && Timers.GameTime - lastPickupSpawnTime >= timeUntilNextPickup)
        {
            SpawnPickup();
        }
	}

	public void BallBouncedOnSafeWall ()
	{
        // Bounces during the 0.2-second transition are ignored, so one bounce cannot trigger two
        // wall changes.
        if (inWallTransition) return;
		bounces++;
        // Difficulty is bounces divided by 5; after 15 bounces it is 3.
        if (bounces % 5 == 0)
            difficulty++;

        StartCoroutine(WallTransition());
	}

	IEnumerator WallTransition ()
	{
		inWallTransition = true;
		yield return new WaitForSeconds (0.2f);
		UpdatedWalls ();
		inWallTransition = false;
	}

	public override void BallDied (Vector3 pos, Vector3 normal)
	{
		base.BallDied (pos, normal);

		ScoreManager.CurrentTime = 0;
	}

	protected virtual void UpdatedWalls ()
	{
		int randomIndex = Random.Range (0, walls.Length);
		// The starting wall is re-rolled until it differs from the previous one.
		while (randomIndex == lastWallIndex)
		{
			randomIndex = Random.Range (0, walls.Length);
		}
		lastWallIndex = randomIndex;

		// Difficulty 0 gives 4 consecutive safe walls, and difficulty 3 or more leaves only 1.
		int numOpenWalls = Mathf.Clamp (4 - difficulty, 1, 4);
		List<int> indexes = new List<int> ();
		for (int i = 0; i < numOpenWalls; i++)
		{
            int index = randomIndex + i;
            if (index >= walls.Length)
            {
                // Indexes wrap around the ring. With 16 walls, start 14 and 4 open walls give 14,
                // 15, 0 and 1.
                index -= walls.Length;
            }
			indexes.Add (index);
		}

		for (int i = 0; i < walls.Length; i++)
		{
			walls [i].SetColor (indexes.Contains (i));
		}

        // A corner piece turns bouncy only when both walls meeting there are safe; the pairs are
        // 3–4, 7–8, 11–12 and 15–0.
        if (indexes.Contains(3) && indexes.Contains(4))
        {
            cornerWalls[0].sharedMaterial = Assets.Instance.bouncyWallMaterial;
        }
        else
        {
            cornerWalls[0].sharedMaterial = Assets.Instance.wallMaterial;
        }

        if (indexes.Contains(7) && indexes.Contains(8))
        {
            cornerWalls[1].sharedMaterial = Assets.Instance.bouncyWallMaterial;
        }
        else
        {
            cornerWalls[1].sharedMaterial = Assets.Instance.wallMaterial;
        }

        if (indexes.Contains(11) && indexes.Contains(12))
        {
            cornerWalls[2].sharedMaterial = Assets.Instance.bouncyWallMaterial;
        }
        else
        {
            cornerWalls[2].sharedMaterial = Assets.Instance.wallMaterial;
        }

        if (indexes.Contains(15) && indexes.Contains(0))
        {
            cornerWalls[3].sharedMaterial = Assets.Instance.bouncyWallMaterial;
        }
        else
        {
            cornerWalls[3].sharedMaterial = Assets.Instance.wallMaterial;
        }


	}

    protected virtual void SpawnPickup()
    {
        // Only one coin exists at a time; an uncollected one is replaced.
        if (currentPickup != null)
        {
            Destroy(currentPickup.gameObject);
        }

        currentPickup = Instantiate(Assets.Instance.coinPickup);
        currentPickup.transform.SetParent(pickupContainer);

        Transform spawnPoint = pickupPoints[Random.Range(0, pickupPoints.Length)].transform;
        currentPickup.transform.position = spawnPoint.position;
        lastPickupSpawnTime = Timers.GameTime;
        // The timer for the next spawn restarts from this moment.
        timeUntilNextPickup = Random.Range(minPickupTime, maxPickupTime);

    }

    public override void PickupCollected(Pickup pickup)
    {
        ScoreManager.CurrentCoins++;
        base.PickupCollected(pickup);


    }

    protected override void ConvertPickupsToCoins(bool didWin)
    {
        // The run's coin count is added to the saved total whether the player won or not.
        GameSettings.CoinsCollected += ScoreManager.CurrentCoins;
    }

    public override float GetTotalDistance()
    {
        // This mode has no distance, so progress reports 0.
        return 0;
    }

    public override float GetCurrentDistancePercent()
    {
        return 0f;
    }
}
