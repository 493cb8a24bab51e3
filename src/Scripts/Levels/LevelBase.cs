using UnityEngine;

public abstract class LevelBase : LevelCommon
{
	private const int livePiecesHalfCount = 2;

	protected bool spawnCheckpoints;
	private bool checkPointPositioned;
	private CheckPoint checkpointObject;

	protected int currentPieceIndex; // The index of the base set piece that the generation is built around
	protected int currentBallIndex; // The current level piece index for the position the ball is over
	protected int currentBallIndexRaw; // The raw current level piece index, i.e. the ball may be half way through
	protected int currentBallLiveIndex; // The index for the live piece that contains the current ball
	protected int firstLiveIndex; // The index for the first live piece

	/// <summary>
	/// Sliding window of five pieces with the ball's piece in the middle. Slot i holds piece index
	/// currentBallIndex + i - 2, so slot 0 is the start piece (-1) when the ball index is 1.
	/// </summary>
	protected LevelPiece[] livePieces = new LevelPiece[(2 * livePiecesHalfCount) + 1]; // Size = 5

	protected override void PreRestart(bool fullReset)
	{
		base.PreRestart(fullReset);

		UnloadLivePieces();
		// Cleared so the single checkpoint object can be placed again once the new window is
		// generated.
		checkPointPositioned = false;		

		// Reset the checkpoint
		if (fullReset) checkpointPieceIndex = -1;
	}

	protected override void PostRestart()
	{
		base.PostRestart();

		currentPieceIndex = -10; // must be < currentBallIndex for the generation to occur correctly the first time
		// Raw keeps -1 for the start piece while ClampBallIndex raises currentBallIndex to at
		// least 1. UnfreezeBallIfFirstInput relies on raw staying -1.
		currentBallIndexRaw = currentBallIndex = checkpointPieceIndex;
		currentBallLiveIndex = livePiecesHalfCount; // current piece is always the middle one

		ClampBallIndex();
		GeneratePieces();

		// Setup ball position
		if (checkpointPieceIndex == -1)	ball.transform.position = livePieces[0].StartPoint;
		else ball.transform.position = livePieces[currentBallLiveIndex].StartPoint + Vector3.right * 0.01f;

		// Setup the game cam
		GameCam.UpdateCamera();

		// Called after the ball is placed, so the indexes and score match the ball's real position
		// before the first Update.
		UpdateBallIndexes();
	}

	public void UnloadLivePieces()
	{
		// Clean up any previous pieces
		for (int i = 0; i < livePieces.Length; ++i)
		{
			if (livePieces[i] != null) Destroy(livePieces[i].gameObject);
			livePieces[i] = null;
		}
	}

	protected override void GetDeathPointPos()
	{
		SpawnDeathPoint(livePieces[currentBallLiveIndex].transform, livePieces[currentBallLiveIndex].transform.InverseTransformPoint(ball.transform.position));
	}

	public override void UnfreezeBallIfFirstInput()
	{
		// Only the start piece has a raw index of -1.
		if (!playingIntroAnimation && FrozenUntilInput && currentBallIndexRaw == -1) // We're on the first piece, must be level 0
		{
			//We can asume that it's level 1, because currentBallIndexRaw == -1. So we remove the tutorial
			Tutorial firstLevelTutorial = GetComponentInChildren<Tutorial>();
			firstLevelTutorial.gameObject.SetActive(false);
		}
		base.UnfreezeBallIfFirstInput();
	}

	public override void BallDied(Vector3 pos, Vector3 normal)
	{

		//Find de current piece
		int currentPiece = -999;
		Vector2 localDeathPos = Vector2.zero;

		for (int i = 0; i < livePieces.Length; ++i)
		{
			// Uses the ball's actual position, not the predicted one, so the death is recorded on
			// the piece the ball is really in.
			if (livePieces[i] != null && livePieces[i].IsBallWithin(ball.transform.position))
			{

				currentPiece = livePieces[i].LivePieceIndex;
				localDeathPos = livePieces[i].transform.InverseTransformPoint(ball.transform.transform.position);
				break;
			}
		}
		// -999 is the sentinel because -1 is a valid index (the start piece).
		if (currentPiece != -999)
		{
			deaths = DeathPointManager.PlayerDied(currentPiece, localDeathPos);
		}
		base.BallDied(pos, normal);
	}

	protected override float GetDeathPieceLocalY()
	{
		return livePieces[currentBallLiveIndex].transform.position.y;
	}

	public override void Win()
	{
		// A win clears the checkpoint, so the next play begins at the start piece.
		checkpointPieceIndex = -1;
		base.Win();
	}

	public virtual void SetCheckpoint(CheckPoint checkpoint)
	{
		// Lets GeneratePieces place the reused checkpoint object on the next qualifying piece
		// ahead.
		checkPointPositioned = false;
		checkpointPieceIndex = checkpoint.checkpointIndex;
		checkpoint.Touched();
		if (GameType == GameType.Marathon)
		{
			ScoreManager.SetFurthestCheckpointForMarathon(checkpointPieceIndex);
		}
	}

	protected override void Update()
	{
		base.Update();

		// Don't do anything if paused or can't draw (can happen if hit rotating saw has run out)
		if (IsPaused || !line.CanDraw || FrozenUntilInput) return;

		UpdateBallIndexes();
	}

	private void UpdateBallIndexes()
	{
		GeneratePieces();

		Vector3 ballPos = GameCam.GetPredictedBallPosition();

		// Use the predicted ball position to work out the current block index
		// Do it this way so that when player has drawn a shape that extends off the side of the screen,
		// the game moves to the next piece before the end of the previous one has been reached by the ball
		bool onPiece = false;
		for (int i = 0; i < livePieces.Length; ++i)
		{
			if (livePieces[i] != null && livePieces[i].IsBallWithin(ballPos))
			{
				// The raw index stays unclamped because the score and the first-piece test need
				// the true piece.
				currentBallIndexRaw = currentBallIndex = livePieces[i].LivePieceIndex;
				ClampBallIndex();
				currentBallLiveIndex = i;
				onPiece = true;
				break;
			}
		}
		if (!onPiece)
		{
			// wasn't on any piece, see if it has fallen off the edge
			if (livePieces[currentBallLiveIndex] == null)
			{
				// With no live piece in the ball's slot, fixed world bounds of ±1000 apply.
				// Otherwise the bounds are ±500 around the current piece's height.
				if (ball.transform.position.y > 1000 || ball.transform.position.y < -1000)			
					BallDied(ball.transform.position, Vector3.up);
			}
			else if (ball.transform.position.y > livePieces[currentBallLiveIndex].transform.position.y + 500 ||
				ball.transform.position.y < livePieces[currentBallLiveIndex].transform.position.y - 500)					
				BallDied(ball.transform.position, Vector3.up);
		}

		// Update the score
		if (!IsPaused && !FrozenUntilInput)
		{
			LevelPiece piece = livePieces[currentBallLiveIndex];
			// Whole pieces passed plus the fraction through the current one, e.g. raw 3, start x
			// 10, end x 20, ball x 15 gives 3.5.
			ScoreManager.CurrentDistance = currentBallIndexRaw + (ball.transform.position.x - piece.StartPoint.x) / (piece.EndPoint.x - piece.StartPoint.x);
			ScoreManager.CurrentTime += Timers.GameDT;
		}
	}

	private void ClampBallIndex()
	{
		// Keeps the window inside the level. With 10 pieces the index is clamped to 1..8. At 1,
		// slots cover -1..3, so the start piece is in slot 0. At 8, slots cover 6..10, so the end
		// piece is in slot 4. A negative count has no upper limit.
		if (levelPiecesCount >= 0)	currentBallIndex = Mathf.Clamp(currentBallIndex, 1, levelPiecesCount - 2);
		else currentBallIndex = Mathf.Max(currentBallIndex, 1);
	}

	protected override void LateUpdate()
	{
		// Don't update cam if paused
		if (IsPaused) return;

		UpdateCamera();
	}

	private void UpdateCamera()
	{
		// Don't update vars until ball active
		if (currentBallIndex == -1) return;

		// Work out the previous and next pieces to lerp with the current piece based on the camera position
		LevelPiece piece = livePieces[currentBallLiveIndex];
		GameCam.UpdateCamera(piece);
	}

	public override float GetTotalDistance()
	{
		if (levelPiecesCount < 0) return -1;
		return levelPiecesCount + 1; // Pieces + start, end - 1 (percent is within piece)
	}

	public override float GetCurrentDistancePercent()
	{
		// Without a positive piece count there is no total, so the raw distance is returned.
		if (levelPiecesCount <= 0) return ScoreManager.CurrentDistance;
		// E.g. 10 pieces and distance 5.5 gives 5.5 / 11 * 100 = 50.
		return (ScoreManager.CurrentDistance / (levelPiecesCount + 1)) * 100;
	}

	public float GetBestDistance()
	{
		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.DailySetLevel:
				return GetCurrentDistance();
			case GameType.CommunitySetLevel:
				return ScoreManager.GetDistanceForSetLevel(LevelName);
			case GameType.Marathon:
				return GetCurrentDistance();
			case GameType.DailyEndless:
				return ScoreManager.GetDistanceForDailyEndless();
			default:
				return 0;
		}
	}

	public int GetDeaths()
	{
		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
				return ScoreManager.GetDeathsForSetLevel(LevelName);
			case GameType.Marathon:
				return ScoreManager.GetDeathsForMarathon();
			case GameType.DailySetLevel:
				return ScoreManager.GetDeathsForDaily();
			case GameType.DailyEndless:
				return ScoreManager.GetDeathsForDailyEndless();
			default:
				return 0;
		}
	}

	private void GeneratePieces()
	{
		// The window is already built around the ball's piece.
		if (currentPieceIndex == currentBallIndex) return;

		// Update all the positions by the appropriate amount (piece_index - ball_index)
		// as they should be the same when the ball_index changes
		int offset = currentPieceIndex - currentBallIndex;
		bool forward = offset < 0; // going forward so moving the pieces back -ve

		// Walking in the direction of travel means each slot reads its source (liveIndex - offset)
		// before that source is cleared. Walking the other way would overwrite pieces that are
		// still needed.
		int liveIndex = forward ? 0 : (livePieces.Length - 1);
		while (liveIndex >= 0 && liveIndex < livePieces.Length)
		{
			ShiftLivePiece(liveIndex, offset);
			liveIndex += (forward ? 1 : -1);
		}

		// Filling empty slots in the same direction means each new piece has an already placed
		// neighbour (liveIndex - 1 forward, liveIndex + 1 backward) to connect to.
		liveIndex = forward ? 0 : (livePieces.Length - 1);
		while (liveIndex >= 0 && liveIndex < livePieces.Length)
		{
			if (livePieces[liveIndex] != null) { liveIndex += (forward ? 1 : -1); continue; }
			int currentPiece = currentBallIndex + liveIndex - livePiecesHalfCount;

			if (currentPiece == -1) // -1 is the start piece
				InstantiatePiece(Assets.Instance.startPiecePrefab, currentPiece, liveIndex, forward);
			else if (currentPiece == levelPiecesCount) // Last piece, so end point
				InstantiatePiece(Assets.Instance.endPiecePrefab, currentPiece, liveIndex, forward);
			else if (currentPiece >= 0)
			{
				// If not a start or end, get a piece depending on the level type
				if (levelPiecesCount < 0 || currentPiece < levelPiecesCount)
					GetPieceToInstantiate(currentPiece, liveIndex, forward);
			}

			// Checkpoints should only appear ||
			if (spawnCheckpoints && !checkPointPositioned && currentPiece > 0 && // After the first piece ||
				currentPiece > checkpointPieceIndex && // Further than the current checkpoint ||
				currentPiece != currentBallIndex)		// Not on the current standing piece 
				if (levelPiecesCount < 0 || currentPiece < levelPiecesCount - 2)		// Not the last two pieces ||
					if (currentPiece % GameSettings.CheckpointFrequency == 0) // The appropriate checkpoint distance
				{ 
					// There is only one checkpoint object. It is reused and moved rather than
					// recreated.
					if (checkpointObject == null) // Instantiate checkpoint if it doesn't exist, and parent it
					{
						checkpointObject = Instantiate(Assets.Instance.checkpointPrefab);
						checkpointObject.transform.SetParent(transform);
					}

					checkPointPositioned = true;
					checkpointObject.Reset();
					checkpointObject.checkpointIndex = currentPiece;
					checkpointObject.transform.position = livePieces[liveIndex].StartPoint;
					checkpointObject.gameObject.SetActive(true);
				}

			liveIndex += (forward ? 1 : -1);
		}

		// Marks the window as built for this ball index, so later calls return early until the
		// ball changes piece.
		currentPieceIndex = currentBallIndex;

		// This is the piece index held in slot 0.
		firstLiveIndex = currentBallIndex - livePiecesHalfCount;
	}

	/// <summary>
	/// Moves the piece from slot liveIndex - offset into liveIndex. A piece is destroyed when the
	/// shift would push it out of the array. E.g. forward by one: slot 0 is destroyed, slots 1..4
	/// move down, and slot 4 is left null for refilling.
	/// </summary>
	private void ShiftLivePiece(int liveIndex, int offset)
	{
		// If we're getting rid of the piece, then destroy it
		if (livePieces[liveIndex] != null && (liveIndex + offset < 0 || liveIndex + offset >= livePieces.Length))
			Destroy(livePieces[liveIndex].gameObject);

		// If the new index would be within the arrays bounds, and the new piece isn't null
		// then set it to what it would be, and null that spot
		if (liveIndex - offset >= 0 && liveIndex - offset < livePieces.Length && livePieces[liveIndex - offset] != null)
		{
			livePieces[liveIndex] = livePieces[liveIndex - offset];
			// Nulling the source keeps a piece from sitting in two slots at once.
			livePieces[liveIndex - offset] = null;
		}
		else
			livePieces[liveIndex] = null;
	}

	protected abstract void GetPieceToInstantiate(int pieceIndex, int liveIndex, bool forward);

	protected void InstantiatePiece(LevelPiece piecePrefab, int pieceIndex, int liveIndex, bool forward, PieceFlipState flipState = PieceFlipState.NotFlipped, int pickupsFlag = 0, int obstaclesFlag = 0)
	{
		if (piecePrefab == null)
		{
			Debug.LogError("Level piece " + (pieceIndex + 1) + " in level \"" + LevelName + "\" could not be found.");
			// Falls back to the first level piece, so the slot still gets filled and the chain of
			// connections stays intact.
			piecePrefab = Assets.Instance.levelPieces[0];
		}

		// Instantiate the piece
		LevelPiece piece = Instantiate(piecePrefab);
		piece.transform.SetParent(transform);

		// Piece is before the piece wanting to setup properly, not start
		if (forward && liveIndex - 1 >= 0) // liveIndex of 0 is start piece
			SetupPiece(pieceIndex, piece, flipState, pickupsFlag, obstaclesFlag, livePieces[liveIndex-1], forward);
		else if (!forward && liveIndex + 1 < livePieces.Length)
			SetupPiece(pieceIndex, piece, flipState, pickupsFlag, obstaclesFlag, livePieces[liveIndex+1], forward);
		else // Piece is the start, so we don't want to connect
			SetupPiece(pieceIndex, piece, flipState, pickupsFlag, obstaclesFlag, null, forward);

		// Stored after SetupPiece, so the positioning above used only the neighbour.
		livePieces[liveIndex] = piece;

		// Setup the clamps for the camera
		if (piecePrefab == Assets.Instance.startPiecePrefab)
			GameCam.minPosClamp = piece.transform.position.x + 7.5f;
		else if (piecePrefab == Assets.Instance.endPiecePrefab)
			GameCam.maxPosClamp = piece.transform.position.x - 10;
	}

	protected void InstantiatePiece(LevelSetPiece setPiece, int pieceIndex, int liveIndex, bool forward)
	{
		if (setPiece.piecePrefab == null)
		{
			Debug.LogError("Level piece " + (pieceIndex + 1) + " in level \"" + LevelName + "\" could not be found.");
			setPiece.piecePrefab = Assets.Instance.levelPieces[0];
		}

		// Instantiate the piece
		LevelPiece piece = Instantiate(setPiece.piecePrefab);
		piece.transform.SetParent(transform);

		// Piece is before the piece wanting to setup properly, not start
		if (forward && liveIndex - 1 >= 0) // liveIndex of 0 is start piece
			SetupPiece(pieceIndex, piece, setPiece.flipState, 0, setPiece.obstaclesFlag, livePieces[liveIndex - 1], forward);
		else if (!forward && liveIndex + 1 < livePieces.Length)
			SetupPiece(pieceIndex, piece, setPiece.flipState, 0, setPiece.obstaclesFlag, livePieces[liveIndex + 1], forward);
		else // Piece is the start, so we don't want to connect
			SetupPiece(pieceIndex, piece, setPiece.flipState, 0, setPiece.obstaclesFlag, null, forward);

		livePieces[liveIndex] = piece;
	}

	protected virtual void SetupPiece(int pieceIndex, LevelPiece piece, PieceFlipState flipState, int pickupsFlag, 
		int obstaclesFlag, LevelPiece connected, bool forward, bool editorPreview = false)
	{
		// Set up the data held at runtime
		piece.SetFlippedState(flipState == PieceFlipState.FlipHor || flipState == PieceFlipState.FlipBoth,
			flipState == PieceFlipState.FlipVert || flipState == PieceFlipState.FlipBoth);
		piece.LivePieceIndex = pieceIndex;

		// Pickups
		SetPickupFlags(piece, pieceIndex, pickupsFlag, 0);

		// Obstacles
		piece.SetObstaclesActive(obstaclesFlag);

		// Position the piece, start it at the origin or else the points won't be correct
		piece.transform.position = Vector3.zero;
		// Forward, the new piece's start meets the neighbour's end. Backward, its end meets the
		// neighbour's start. With no neighbour, its start point sits at the origin.
		if (connected == null)
			piece.transform.position = -piece.StartPoint;
		else if (forward)
			piece.transform.position = connected.EndPoint - piece.StartPoint;
		else
			piece.transform.position = connected.StartPoint - piece.EndPoint;
		
		// Deaths should only be spawned when it's live in the game (no rotation, etc.)
		if (!editorPreview && deaths != null && deaths.ContainsKey(pieceIndex))
		{
			for (int i = 0; i < (deaths[pieceIndex]).Count; i++)
			{
				var death = deaths[pieceIndex][i];
				Vector3 localdeath = death.localPos;
				SpawnDeathPoint(piece.transform, localdeath);
			}
		}

		// Add the finish line for the end piece
		if (pieceIndex >= 0 && pieceIndex == levelPiecesCount)
		{
			// The pieceIndex >= 0 test stops a negative piece count from matching the start
			// piece's -1.
			Finishline finishline = Instantiate(Assets.Instance.finishlinePrefab);
			finishline.transform.SetParent(piece.transform);
			finishline.transform.position = piece.EndPoint;
			finishline.Reset();
		}
	}

	protected virtual void SetPickupFlags(LevelPiece piece, int pieceIndex, int pickupsFlag, int collectedFlag)
	{
		piece.SetPickupsActive(pickupsFlag, collectedFlag);
	}
}
