/*
 * Builds a level from a fixed, serialized list of pieces, plus a separate list of set-level coins
 * placed by piece index and local position. The Init methods choose the game type and pick a
 * background by level number. SetupPiece spawns each uncollected coin when its piece is built, and
 * PickupCollected marks it. ConvertPickupsToCoins, called with didWin true at each checkpoint,
 * credits newly collected coins once and records them with ScoreManager. PostRestart clears the
 * coin state for the run.
 */
using UnityEngine;

public class SetLevel : LevelBase
{
    public int LevelLength
    {
        get { return levelPieces.Length; }
    }
    [SerializeField]
    private LevelSetPiece[] levelPieces;
    /// <summary>
    /// Per-coin state: the owning pieceIndex (-99 is never placed), localPos, whether it was
    /// collected this run, and the spawned instance. PickupCollected reads entries 0, 1 and 2
    /// directly.
    /// </summary>
    [SerializeField]
    private SetLevelPickups[] setLevelPickupPoints;

    protected override void Start()
    {
        levelPiecesCount = levelPieces.Length;
        base.Start();
    }

    public void InitSetLevel()
    {
        GameType = GameType.SetLevel;
        spawnCheckpoints = GameSettings.CheckpointsInSetLevels;
        // The modulo wraps the background index: level 7 with 5 backgrounds uses background 2.
        GameCam.Background.SetBackgroundTexture(Data.Backgrounds[LevelNum % Data.Backgrounds.Length]);
    }
    public void InitCommunitySetLevel()
    {
        GameType = GameType.CommunitySetLevel;
        spawnCheckpoints = false;
        GameCam.Background.SetBackgroundTexture(Data.Backgrounds[LevelNum % Data.Backgrounds.Length]);
    }

    /// <summary>
    /// spawnCheckpoints is not set here, so it keeps its current value.
    /// </summary>
    public void InitMinimumBounceSetLevel()
    {
        GameType = GameType.MinimumBounces;
        GameCam.Background.SetBackgroundTexture(Data.Backgrounds[LevelNum % Data.Backgrounds.Length]);
    }
    protected override void PreRestart(bool fullReset)
    {
        base.PreRestart(fullReset);
    }

    /// <summary>
    /// Clears each coin's run state before base.PostRestart, then zeroes ScoreManager.CurrentCoins
    /// after it; instances are dropped from the list, not destroyed here.
    /// </summary>
    protected override void PostRestart()
    {
        for (int i = 0; i < setLevelPickupPoints.Length; i++)
        {
            setLevelPickupPoints[i].instance = null;
            setLevelPickupPoints[i].collected = false;
        }
        base.PostRestart();
        ScoreManager.CurrentCoins = 0;
    }

    /// <summary>
    /// Reaching a checkpoint banks the collected coins immediately, using the winning path.
    /// </summary>
    public override void SetCheckpoint(CheckPoint checkpoint)
    {
        base.SetCheckpoint(checkpoint);
        ConvertPickupsToCoins(true);
    }

    /// <summary>
    /// Returns unless the mode is a set or community level and didWin is true. A coin is credited
    /// only when it was collected this run and is not yet stored, so each coin pays out once per
    /// level.
    /// </summary>
    protected override void ConvertPickupsToCoins(bool didWin)
    {
        if (GameSettings.DisableScoringAndProgress || (!((GameType == GameType.SetLevel || GameType == GameType.CommunitySetLevel) && didWin)))
        {
            return;
        }

        int collectedMask = ScoreManager.GetCollectedCountForSetLevel(LevelName);

        for (int i = 0; i < setLevelPickupPoints.Length; i++)
        {
            if (setLevelPickupPoints[i].collected && !ScoreManager.IsCollectedForSetLevel(LevelName, i))
            {
                GameSettings.CoinsCollected++;
                ScoreManager.SetCollectedForSetLevel(LevelName, i);
            }
        }
    }

    #region Piece
    protected override void GetPieceToInstantiate(int pieceIndex, int liveIndex, bool forward)
    {
        InstantiatePiece(levelPieces[pieceIndex], pieceIndex, liveIndex, forward);
    }

    /// <summary>
    /// Base setup runs first. Then, outside editor previews and only for set and community levels,
    /// each coin of this piece not collected this run is spawned, using the collected-coin prefab
    /// when ScoreManager already stores it.
    /// </summary>
    protected override void SetupPiece(int pieceIndex, LevelPiece piece, PieceFlipState flipState, int pickupsFlag, int obstaclesFlag, LevelPiece connected, bool forward, bool editorPreview = false)
    {
        base.SetupPiece(pieceIndex, piece, flipState, pickupsFlag, obstaclesFlag, connected, forward);
        if (editorPreview || (GameType != GameType.SetLevel && GameType != GameType.CommunitySetLevel))
        {
            return;
        }

        for (int i = 0; i < setLevelPickupPoints.Length; i++)
        {
            // Create setLevelPickup instances
            if (setLevelPickupPoints[i].pieceIndex != -99 && setLevelPickupPoints[i].pieceIndex == pieceIndex)
            {
                if (!setLevelPickupPoints[i].collected)
                {
                    setLevelPickupPoints[i].instance =
                        Instantiate(ScoreManager.IsCollectedForSetLevel(LevelName, i) ? MonoSingleton<Assets>.Instance.coinPickup_Collected : MonoSingleton<Assets>.Instance.coinPickup);
                    setLevelPickupPoints[i].instance.transform.SetParent(piece.transform);
                    // Scaling by the piece's local scale cancels a flip: localPos (2, 1) on a
                    // piece with x scale -1 becomes local (-2, 1), which lands at the same world
                    // offset as on an unflipped piece.
                    setLevelPickupPoints[i].instance.transform.localPosition = Vector2.Scale(setLevelPickupPoints[i].localPos, piece.transform.localScale);
                    setLevelPickupPoints[i].instance.transform.localScale = Vector3.one;
                }
            }
        }
    }
    /// <summary>
    /// SetPickupCollected runs in every mode. The lookup matches the instance reference and adds to
    /// CurrentCoins only for a coin not yet stored, then reports each of the first three coins as
    /// collected now or earlier.
    /// </summary>
    public override void PickupCollected(Pickup pickup)
    {
        SetPickupCollected(pickup);

        if (GameSettings.DisableScoringAndProgress || (GameType != GameType.SetLevel && GameType != GameType.CommunitySetLevel))
        {
            return;
        }

        for (int i = 0; i < setLevelPickupPoints.Length; i++)
        {
            if (setLevelPickupPoints[i].instance == pickup)
            {
                if (!ScoreManager.IsCollectedForSetLevel(LevelName, i))
                {
                    ScoreManager.CurrentCoins++;
                }
                setLevelPickupPoints[i].collected = true;
                break;
            }
        }

        GameScreen.Instance.PickupCollected(
            setLevelPickupPoints[0].collected || ScoreManager.IsCollectedForSetLevel(LevelName, 0),
            setLevelPickupPoints[1].collected || ScoreManager.IsCollectedForSetLevel(LevelName, 1),
            setLevelPickupPoints[2].collected || ScoreManager.IsCollectedForSetLevel(LevelName, 2)
        );
    }
    #endregion
}
