/*
 * Builds level pieces on demand from a seed instead of a fixed list. Each Init method sets the
 * length, difficulty curve and background for one game type, and a levelLength of -1 marks an
 * endless run. For each piece index, GetPieceToInstantiate derives a per-piece seed. It reseeds
 * Unity's shared static Random before every derivation, so difficulty, piece choice, flip, coin
 * flags and obstacle flags repeat for the same seed and index. Collected coins are tracked per
 * piece as bit masks, and only coins missing from a mask are counted in newPickups and credited by
 * ConvertPickupsToCoins.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProceduralLevel : LevelBase
{
    [SerializeField]
    private int levelSeed = 0;
    [SerializeField]
    private int levelLength = 5;
    [SerializeField]
    private int startDifficulty = 0;
    [SerializeField]
    private int endDifficulty = 100;
    [SerializeField]
    private int difficultyVariation = 5;
    /// <summary>
    /// Seed of the piece being generated, shared by every derivation for that piece.
    /// </summary>
    private int currentPieceSeed;

    /// <summary>
    /// stepHeight, stepDecay and cycleOffset shape the endless difficulty staircase in
    /// GetDifficultyEndless.
    /// </summary>
    [SerializeField]
    private float stepHeight;
    [SerializeField]
    private float stepDecay;
    [SerializeField]
    private float cycleOffset;

    #region Piece Generation

    private static LevelPiece[] levelPieces
    {
        get
        {
            return MonoSingleton<Assets>.Instance.levelPieces;
        }
    }

    #endregion
    /// <summary>
    /// Marathon restart counter: reset in Start and raised by PreRestart up to a maximum of 2.
    /// </summary>
    public static int attempts = 0;

    /// <summary>
    /// Static, so it is shared across level instances; it is cleared by InitMarathonMode and by
    /// every marathon restart.
    /// </summary>
    public static bool reachedNewCheckpoint = false;
    #region Init
    /// <summary>
    /// Configures a run from explicit values; stepHeight, stepDecay and cycleOffset keep their
    /// serialized values.
    /// </summary>
    public void InitProcedural(GameType gameType, int seed, int levelLength = 5, int startDifficulty = 0, int endDifficulty = 100, int difficultyVariation = 5)
    {
        GameType = gameType;
        this.levelSeed = seed;
        this.levelLength = levelLength;
        this.startDifficulty = startDifficulty;
        this.endDifficulty = endDifficulty;
        this.difficultyVariation = difficultyVariation;
        levelPiecesCount = levelLength;
    }

    public void InitDailyChallenge(int seed)
    {
        GameType = GameType.DailySetLevel;
        var challenge = GetDailyChallengeDifficulty();
        // GetDailyChallengeDifficulty reseeds Random itself, so the daily seed must be set after
        // it; the length roll and the background pick then follow from that seed. levelLengthMax
        // gets +1 because the int Random.Range excludes its upper bound: min 4 and max 6 give 4, 5
        // or 6.
        Random.seed = seed;
        this.levelSeed = seed;
        this.levelLength = Random.Range(challenge.levelLengthMin, challenge.levelLengthMax + 1);
        this.startDifficulty = challenge.startDifficulty;
        this.endDifficulty = challenge.endDifficulty;
        this.difficultyVariation = challenge.variation;
        this.stepHeight = challenge.endlessStepHeight;
        this.stepDecay = challenge.endlessStepDecay;
        this.cycleOffset = challenge.endlessCycleOffset;
        this.spawnCheckpoints = GameSettings.CheckpointsInDaily;

        GameCam.Background.SetBackgroundTexture(Data.Backgrounds[Random.Range(0, Data.Backgrounds.Length)]);
    }

    /// <summary>
    /// Same setup as the daily challenge, but endless and without checkpoints.
    /// </summary>
    public void InitDailyEndless(int seed)
    {
        GameType = GameType.DailyEndless;
        var challenge = GetDailyEndlessDifficulty();
        Random.seed = seed;
        this.levelSeed = seed;
        this.levelLength = -1; // infinite
        this.startDifficulty = challenge.startDifficulty;
        this.endDifficulty = challenge.endDifficulty;
        this.difficultyVariation = challenge.variation;
        this.stepHeight = challenge.endlessStepHeight;
        this.stepDecay = challenge.endlessStepDecay;
        this.cycleOffset = challenge.endlessCycleOffset;
        this.spawnCheckpoints = false;

        GameCam.Background.SetBackgroundTexture(Data.Backgrounds[Random.Range(0, Data.Backgrounds.Length)]);
    }

    /// <summary>
    /// Takes the fixed seed from the marathon asset, so generated marathon pieces are the same on
    /// every run. The background is drawn from Random's current state, not from that seed.
    /// </summary>
    public void InitMarathonMode()
    {
        reachedNewCheckpoint = false;
        GameType = GameType.Marathon;
        this.levelSeed = MonoSingleton<Assets>.Instance.marathonPiecesData.Seed;
        this.levelLength = -1; // infinite
        this.startDifficulty = 5;
        this.difficultyVariation = 1;
        this.stepHeight = 5f;
        this.stepDecay = 0.5f;
        this.cycleOffset = 10;
        this.spawnCheckpoints = true;

        GameCam.Background.SetBackgroundTexture(Data.Backgrounds[Random.Range(0, Data.Backgrounds.Length)]);
    }
    #endregion

    /// <summary>
    /// Loads the stored per-piece collected-coin masks before handing off to base.Start.
    /// </summary>
    protected override void Start()
    {
        attempts = 0;

        levelPiecesCount = levelLength;

        proceduralPickupsCollected = ScoreManager.GetCurrentPickupPoints();

        base.Start();
    }

    /// <summary>
    /// Marathon restarts resume from the furthest checkpoint stored by ScoreManager and count
    /// attempts up to 2.
    /// </summary>
    protected override void PreRestart(bool fullReset)
    {
        base.PreRestart(fullReset);

        if (GameType == GameType.Marathon)
        {
            if (attempts < 2)
            {
                attempts++;
            }
            reachedNewCheckpoint = false;
            fullReset = false;
            checkpointPieceIndex = ScoreManager.GetFurthestCheckpointForMarathon();
        }
    }

    protected override void PostRestart()
    {
        base.PostRestart();
    }

    #region Pickups
    private Dictionary<int, int> proceduralPickupsCollected;
    private int newPickups = 0;
    /// <summary>
    /// Credits the coins gathered since the last call and zeroes the counter. When scoring is
    /// disabled or the mode is a set level, nothing is credited and newPickups is left as is.
    /// </summary>
    protected override void ConvertPickupsToCoins(bool didWin)
    {
        if (GameSettings.DisableScoringAndProgress)
        {
            return;
        }
        if (GameType == GameType.SetLevel)
        {
            return;
        }

        GameSettings.CoinsCollected += newPickups;
        newPickups = 0;
    }

    /// <summary>
    /// A coin counts only if its bit is not already in the stored mask for its piece, so collecting
    /// it again on a replayed piece adds nothing; PickupIndex 3, for example, tests bit 8.
    /// ScoreManager.PickupCollected returns the updated dictionary, which replaces the local copy.
    /// </summary>
    public override void PickupCollected(Pickup pickup)
    {
        if (!GameSettings.DisableScoringAndProgress && GameType != GameType.SetLevel)
        {
            int flag = 1 << pickup.PickupIndex;
            if (!proceduralPickupsCollected.ContainsKey(pickup.PieceIndex) || (proceduralPickupsCollected[pickup.PieceIndex] & flag) == 0)
            {
                newPickups++;
                ScoreManager.CurrentCoins++;
                proceduralPickupsCollected = ScoreManager.PickupCollected(pickup.PieceIndex, flag);
            }
        }

        base.PickupCollected(pickup);
    }

    /// <summary>
    /// A stored mask replaces the incoming collectedFlag, so SetPickupsActive does not respawn
    /// coins that were already collected.
    /// </summary>
    protected override void SetPickupFlags(LevelPiece piece, int pieceIndex, int pickupsFlag, int collectedFlag)
    {
        if (proceduralPickupsCollected != null && proceduralPickupsCollected.ContainsKey(pieceIndex))
        {
            collectedFlag = proceduralPickupsCollected[pieceIndex];
        }
        base.SetPickupFlags(piece, pieceIndex, pickupsFlag, collectedFlag);
    }
    #endregion

    #region Piece
    /// <summary>
    /// Marathon uses the asset's hand-placed piece while one exists at this index and generates
    /// pieces after that; every other mode always generates. Each Generate call reseeds Random from
    /// currentPieceSeed, so its result does not depend on call order.
    /// </summary>
    protected override void GetPieceToInstantiate(int pieceIndex, int liveIndex, bool forward)
    {
        currentPieceSeed = GetCurrentPieceSeed(levelSeed, pieceIndex);
        float difficulty = 0;
        if (levelLength < 0)
        {
            difficulty = GetDifficultyEndless(currentPieceSeed, pieceIndex, difficultyVariation, startDifficulty, stepHeight, stepDecay, cycleOffset);
        }
        else
        {
            difficulty = GetDifficultyFinite(currentPieceSeed, pieceIndex, startDifficulty, endDifficulty, difficultyVariation, levelLength);
        }

        LevelPiece pieceFab = null;

        if (GameType == GameType.Marathon)
        {
            pieceFab = MonoSingleton<Assets>.Instance.marathonPiecesData.TryGetPiecePrefab(pieceIndex);
            if (pieceFab == null)
            {
                pieceFab = GenerateLevelPiece(currentPieceSeed, pieceIndex, difficulty);
            }
        }
        else
        {
            pieceFab = GenerateLevelPiece(currentPieceSeed, pieceIndex, difficulty);
        }
        InstantiatePiece(pieceFab, pieceIndex, liveIndex, forward,
                                GeneratePieceFlipState(currentPieceSeed, pieceIndex, pieceFab),
                                GeneratePiecePickupsFlags(currentPieceSeed, pieceIndex, pieceFab),
                                GeneratePieceObstacleFlags(currentPieceSeed, pieceIndex, pieceFab, difficulty));
    }

    /// <summary>
    /// A linear ramp across the level plus a seeded offset: start 0, end 100, length 5 and index 2
    /// give 40. The int Random.Range excludes its maximum, so the offset runs from -variation to
    /// variation - 1.
    /// </summary>
    public static float GetDifficultyFinite(int seed, int pieceIndex, int startDifficulty, int endDifficulty, int difficultyVariation, int levelLength)
    {
        Random.seed = seed;
        return startDifficulty + ((endDifficulty - startDifficulty) / (float)levelLength) * pieceIndex + Random.Range(-difficultyVariation, difficultyVariation);
    }

    /// <summary>
    /// The index wraps every 1000 pieces. cycle is the hundreds digit, step counts tens (0 to 99)
    /// and delta runs from 0.1 to 1.0 across ten pieces. With the marathon values (start 5, height
    /// 5, decay 0.5, offset 10), index 123 gives cycle 1, step 12 and delta 0.4; the lerp from 40
    /// to 75 gives 54, plus 5 and the random offset. With stepDecay below 1, each block of ten
    /// starts lower than the previous block ended.
    /// </summary>
    public static float GetDifficultyEndless(int seed, int pieceIndex, int difficultyVariation, float startDifficulty, float stepHeight, float stepDecay, float cycleOffset)
    {
        Random.seed = seed;
        pieceIndex = pieceIndex % 1000;
        int cycle = pieceIndex / 100;
        int step = pieceIndex / 10;
        float delta = (pieceIndex % 10 + 1) / 10f;

        return startDifficulty + Mathf.Lerp((step * stepHeight * stepDecay) + (cycle * cycleOffset), ((step + 1) * stepHeight) + (cycle * cycleOffset), delta) + Random.Range(-difficultyVariation, difficultyVariation);
    }

    /// <summary>
    /// Each round draws an index below the current end and makes it the new end. The first drawn
    /// piece whose difficultyFrom is at or below difficulty is returned; if the range shrinks to
    /// zero, index 0 is returned unchecked. For example, with 5 pieces, drawing 3 (too hard) and
    /// then 1 (allowed) returns piece 1.
    /// </summary>
    public static LevelPiece GenerateLevelPiece(int seed, int pieceIndex, float difficulty)
    {
        Random.seed = seed;
        int start = 0;
        int end = levelPieces.Length;
        while (start != end)
        {
            end = Random.Range(start, end);
            if (levelPieces[end].difficultyFrom <= difficulty)
            {
                start = end;
            }
        }

        return levelPieces[start];
    }

    /// <summary>
    /// Draws 0 to 3 (the int upper bound is excluded) and casts the result to PieceFlipState.
    /// </summary>
    public static PieceFlipState GeneratePieceFlipState(int seed, int pieceIndex, LevelPiece piece)
    {
        Random.seed = seed;
        return (PieceFlipState)Random.Range(0, 4);
    }

    /// <summary>
    /// Each anchor gets its bit when Random.value falls below GameSettings.CoinFrequency; &amp; 31
    /// keeps the shift within the int's 32 bits.
    /// </summary>
    public static int GeneratePiecePickupsFlags(int seed, int pieceIndex, LevelPiece piece)
    {
        Random.seed = seed;
        if (piece.PickupsCount == 0)
        {
            return 0;
        }
        int flags = 0;
        for (int i = 0; i < piece.PickupsCount; i++)
        {
            if (Random.value < GameSettings.CoinFrequency)
            {
                flags += 1 << (i & 31);
            }
        }
        return flags;
    }

    /// <summary>
    /// Below obstaclesStartAt, no obstacle is chosen. Otherwise the target is floor((difficulty -
    /// start) / step), capped at ObstaclesCount, plus one; start 5, step 10 and difficulty 30 give
    /// 3. The loop makes at most that many draws, and a draw landing on a bit already set is spent,
    /// so the result can have fewer obstacles than the target.
    /// </summary>
    public static int GeneratePieceObstacleFlags(int seed, int pieceIndex, LevelPiece piece, float difficulty)
    {
        Random.seed = seed;
        if (piece.ObstaclesCount == 0)
        {
            return 0;
        }
        int flags = 0;

        if (piece.obstaclesStartAt <= difficulty)
        {
            int obstaclesCount = 0;
            int activeObstaclesCount = Mathf.FloorToInt((difficulty - piece.obstaclesStartAt) / piece.nextObstacleStep);
            if (activeObstaclesCount > piece.ObstaclesCount)
            {
                activeObstaclesCount = piece.ObstaclesCount;
            }
            activeObstaclesCount++; // At least one obstacle will be chosen
            for (int i = 0; i < activeObstaclesCount; i++)
            {
                int obstacleIndex = Random.Range(0, piece.ObstaclesCount);
                if ((flags & (1 << obstacleIndex)) == 0)
                {
                    flags += 1 << (obstacleIndex & 31);
                    obstaclesCount++;
                    if (obstaclesCount >= activeObstaclesCount)
                    {
                        break;
                    }
                }
            }

            if (flags == 0)
            {
                flags = 1 << Random.Range(0, piece.ObstaclesCount);
            }
        }
        return flags;
    }

    /// <summary>
    /// The result depends only on levelSeed and pieceIndex. Seeding with their sum, then drawing
    /// twice while mixing pieceIndex back in, gives each index its own seed. The int additions wrap
    /// on overflow.
    /// </summary>
    public static int GetCurrentPieceSeed(int levelSeed, int pieceIndex)
    {
        Random.seed = levelSeed + pieceIndex;
        Random.seed = Random.Range(int.MinValue, int.MaxValue) - pieceIndex;
        return Random.Range(int.MinValue, int.MaxValue) + pieceIndex;
    }
    #endregion

    /// <summary>
    /// Picks one challenge definition by seed and leaves Random seeded with it.
    /// </summary>
    public static DataTypes.DailyChallenges GetDailyDifficulty(int levelSeed)
    {
        Random.seed = levelSeed;
        return Data.DailyChallenges[Random.Range(0, Data.DailyChallenges.Length)];
    }

    /// <summary>
    /// When DataGotFromServer is set and the daily seed differs from the last one recorded, clears
    /// daily scores, pickups and deaths and records the new seed, so the reset happens once per
    /// seed change.
    /// </summary>
    public static DataTypes.DailyChallenges GetDailyChallengeDifficulty()
    {
        if (CALVAVEXAdServer.DataGotFromServer && GameSettings.LastDailyChallengeSeed != GameSettings.DailyChallengeSeed)
        {
            ScoreManager.ResetDaily();
            ScoreManager.ClearDailyPickups();
            DeathPointManager.ClearDailyDeaths();
            GameSettings.LastDailyChallengeSeed = GameSettings.DailyChallengeSeed;
        }

        return GetDailyDifficulty(GameSettings.DailyChallengeSeed);
    }

    /// <summary>
    /// Same once-per-seed reset as the daily challenge, applied to the endless daily records.
    /// </summary>
    public static DataTypes.DailyChallenges GetDailyEndlessDifficulty()
    {
        if (CALVAVEXAdServer.DataGotFromServer && GameSettings.LastDailyEndlessSeed != GameSettings.DailyEndlessSeed)
        {
            ScoreManager.ResetDailyEndless();
            ScoreManager.ClearDailyEndlessPickups();
            DeathPointManager.ClearDailyEndlessDeaths();
            GameSettings.LastDailyEndlessSeed = GameSettings.DailyEndlessSeed;
        }

        return GetDailyDifficulty(GameSettings.DailyEndlessSeed);
    }
}
