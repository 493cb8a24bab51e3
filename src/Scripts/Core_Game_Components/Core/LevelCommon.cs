/*
 * Base MonoBehaviour for a playable level. It loads a level prefab, spawns the ball, the drawn
 * line and the particle effects, and drives each run from spawn through death or win back to the
 * end-game menus. The static Load methods first prepare death points and pickups in
 * DeathPointManager and ScoreManager, then destroy the previous level, instantiate the new one and
 * call the subclass init. Start then registers the instance as CurrentLevel and builds its
 * children, leaving the game paused. RestartLevel resets stats and replays the spawn animation;
 * BallDied and Win then record scores, achievements, leaderboards and analytics and schedule
 * ReturnToUI. Pausing goes through Timers.GameTimeScale, with an optional countdown run in Update,
 * while subclasses supply distances, pickup conversion and death-point placement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class LevelCommon : MonoBehaviour
{
	/// <summary>
	/// Set in Start rather than in LoadLevel, so between loading a prefab and its first frame it
	/// still points at the previous level; the static helpers and the analytics code read it.
	/// </summary>
	public static LevelCommon CurrentLevel
	{
		get;
		private set;
	}

	public string LevelName
	{
		get;
		private set;
	}

	public int LevelNum
	{
		get;
		private set;
	}

	public GameType GameType
	{
		get;
        protected set;
	}

	protected GameCamera GameCam
	{
		get;
		private set;
	}

	/// <summary>
	/// Derived rather than stored: the level counts as paused whenever the shared
	/// Timers.GameTimeScale is 0, including while the unpause countdown runs.
	/// </summary>
	public bool IsPaused
	{
		get { return Timers.GameTimeScale == 0; }
	}

	/// <summary>
	/// Seconds left on the unpause countdown. UnpauseWithPauseTimer sets it to 3 and Update counts
	/// it down; PauseGame sets it to -1 and PostRestart to 0, and both values mean no countdown is
	/// running.
	/// </summary>
	public float unpauseTimer
	{
		get;
		private set;
	}

	/// <summary>
	/// True after a restart or revive until UnfreezeBallIfFirstInput sees the first input and
	/// releases the ball.
	/// </summary>
	public bool FrozenUntilInput
	{
		get;
		private set;
	}

	public bool IsIntroAnimationPlaying
	{
		get
		{
			return playingIntroAnimation;
		}
	}

	protected Ball ball;
	protected PlayerLineDrawer line;
	/// <summary>
	/// True for the length of BallSpawnAnimation; UnfreezeBallIfFirstInput ignores input while it
	/// is set.
	/// </summary>
	protected bool playingIntroAnimation;

	/// <summary>
	/// Set by BallDied before scores are saved, so SetScores and UpdateAchievments can tell a death
	/// from a finish; PreRestart and Revive clear it.
	/// </summary>
	public bool didBallDie;
	/// <summary>
	/// Set by Win and, for MinimumBounces, replaced by whether the bounces stayed at or above zero;
	/// ReturnToUI withholds the revive offer after a win.
	/// </summary>
	public bool didWinLevel;

	/// <summary>
	/// Result of the last score save in SetScores; depending on the mode it reports a better time,
	/// distance, bounce count or survival score.
	/// </summary>
	public bool isNewBestTime;

	/// <summary>
	/// True after any restart that is not a full reset.
	/// </summary>
	public bool isRestart;
    /// <summary>
    /// Set by Revive and cleared by PostRestart; while it is true, ReturnToUI offers no further
    /// revive.
    /// </summary>
    public bool revived;
	/// <summary>
	/// Counts deaths since this level object was created. Only BallDied changes it and nothing here
	/// resets it, so it spans restarts and feeds the deaths-in-a-row achievement.
	/// </summary>
	private int deathsThisRun = 0;

	/// <summary>
	/// Read from DeathPointManager in Start, so the matching Load...Deaths call must run before the
	/// level's first frame.
	/// </summary>
	protected Dictionary<int, List<DeathPoint>> deaths;

	private ParticleSystem spawnParticles;
	private ParticleSystem winParticles;
	private ParticleSystem pickupParticles;
	private ParticleSystem ballBounceParticles;
	private ParticleSystem lineBounceParticles;
	private ParticleSystem wallSmashParticles;
	private ParticleSystem bouncyWallParticles;
	private ParticleSystem ballDeathBlastParticles;
	private ParticleSystem ballDeathParticles;

	/// <summary>
	/// IsNearEndOrCheckpoint treats the level end as lying at levelPiecesCount + 1 and skips the
	/// end check when the count is negative.
	/// </summary>
	protected int levelPiecesCount;

    /// <summary>
    /// Called at the end of BallDieAnimation so the subclass can place a death marker for the death
    /// just played.
    /// </summary>
    protected abstract void GetDeathPointPos();
    /// <summary>
    /// Subtracted from the death position's y in BallDied to log where on its piece the ball died.
    /// </summary>
    protected abstract float GetDeathPieceLocalY();

	/// <summary>
	/// Reads through CurrentLevel, so a level must already have run Start.
	/// </summary>
	public static GameType CurrentGameType {
		get { return CurrentLevel.GameType; }
	}

	/// <summary>
	/// Destroys the current level first, then instantiates the prefab and calls Init, so LevelName
	/// and the camera are set before Unity calls Start on the new object. LevelNum starts at -1;
	/// the set-level loaders overwrite it, while the procedural and mode loaders keep it.
	/// </summary>
	public static LevelCommon LoadLevel(LevelCommon prefab, string name)
	{
		UnloadLevel();
		LevelCommon level = Object.Instantiate(prefab);
		level.Init(name);
		level.transform.position = Vector3.zero;
		level.LevelNum = -1;
		return level;
	}

	/// <summary>
	/// Order matters: death points are loaded before the prefab so that Start can read them, and
	/// the current pickups are unloaded before the level initialises. The level is registered under
	/// its data id, which becomes its LevelName for score lookups.
	/// </summary>
	public static void LoadSetLevel(int levelNum)
	{
		DeathPointManager.LoadSetLevelDeaths(Data.SetLevels[levelNum].id);
		ScoreManager.UnloadCurrentPickups();
		SetLevel level = LoadLevel(MonoSingleton<Assets>.Instance.LoadSetLevelByName(Data.SetLevels[levelNum].prefabName), Data.SetLevels[levelNum].id) as SetLevel;
		level.LevelNum = levelNum;
		level.InitSetLevel();
		ScoreManager.SetLevelPlayed(Data.SetLevels[levelNum].id);
	}

	/// <summary>
	/// Same sequence as LoadSetLevel, but it reads the minimum-bounce table and uses the
	/// minimum-bounce death and played records.
	/// </summary>
	public static void LoadMinBounceSetLevel(int levelNum)
	{
		DeathPointManager.LoadMinBounceDeaths(Data.MinimumBounceLevels[levelNum].id);
		ScoreManager.UnloadCurrentPickups();
		SetLevel level = LoadLevel(MonoSingleton<Assets>.Instance.LoadSetLevelByName(Data.MinimumBounceLevels[levelNum].prefabName), Data.MinimumBounceLevels[levelNum].id) as SetLevel;
		level.LevelNum = levelNum;
		level.InitMinimumBounceSetLevel();
		ScoreManager.SetMinBounceLevelPlayed(Data.MinimumBounceLevels[levelNum].id);
	}

	/// <summary>
	/// Community levels use the set-level death and played records, keyed by their own id; levelNum
	/// is stored for the achievement and leaderboard names built from LevelNum + 1.
	/// </summary>
	public static void LoadCommunitySetLevel(DCommunityLevel commLevel, int levelNum)
	{
		DeathPointManager.LoadSetLevelDeaths(commLevel.id);
		ScoreManager.UnloadCurrentPickups();
		SetLevel level = LoadLevel(MonoSingleton<Assets>.Instance.LoadCommunityLevelByName(commLevel.prefabName), commLevel.id) as SetLevel;
		level.LevelNum = levelNum;
		level.InitCommunitySetLevel();
		ScoreManager.SetLevelPlayed(commLevel.id);
	}

	/// <summary>
	/// Marks the daily as played before loading, then passes the daily seed from GameSettings to
	/// the procedural level's init.
	/// </summary>
	public static void LoadDailyChallenge()
	{
		ScoreManager.SetDailyPlayed();
		DeathPointManager.LoadDailySetLevelsDeaths();
		ScoreManager.LoadDailyPickups();
		ProceduralLevel level = LoadLevel(MonoSingleton<Assets>.Instance.proceduralLevelPrefab, "Daily") as ProceduralLevel;
		level.InitDailyChallenge(GameSettings.DailyChallengeSeed);
	}

	public static void LoadDailyEndless()
	{
		ScoreManager.SetDailyEndlessPlayed();
		DeathPointManager.LoadDailyEndlessDeaths();
		ScoreManager.LoadDailyEndlessPickups();
		ProceduralLevel level = LoadLevel(MonoSingleton<Assets>.Instance.proceduralLevelPrefab, "DailyEndless") as ProceduralLevel;
		level.InitDailyEndless(GameSettings.DailyEndlessSeed);
	}

	/// <summary>
	/// Marathon sets no played flag here; RestartLevel sets it on the first restart it logs.
	/// </summary>
	public static void LoadMarathonMode()
	{
		DeathPointManager.LoadMarathonDeaths();
		ScoreManager.LoadMarathonPickups();
		ProceduralLevel level = LoadLevel(MonoSingleton<Assets>.Instance.proceduralLevelPrefab, "Marathon") as ProceduralLevel;
		level.InitMarathonMode();
	}

	/// <summary>
	/// These modes load only the prefab; unlike the loaders above, they prepare no death points or
	/// pickups.
	/// </summary>
	public static void LoadSurvivalMode()
	{
		LoadLevel(MonoSingleton<Assets>.Instance.survivalLevelPrefab, "Survival");
	}

	public static void LoadSwitchingMode()
	{
		LoadLevel(MonoSingleton<Assets>.Instance.switchingLevelPrefab, "Switching");
	}

	public static void LoadColorMatchMode()
	{
		LoadLevel(MonoSingleton<Assets>.Instance.colorMatchLevelPrefab, "ColorMatch");
	}

	public static void UnloadLevel()
	{
		// GameOver runs on the old level so its pickups are converted before it goes. Deactivating
		// it right after stops any coroutine GameOver started, and Destroy only takes effect at
		// the end of the frame.
		if (CurrentLevel != null) {
			CurrentLevel.GameOver();
			CurrentLevel.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(CurrentLevel.gameObject);
		}
	}

	/// <summary>
	/// Registers this level as CurrentLevel and builds its children. The line must exist before the
	/// final PauseGame call, which resets the line's lock time, and the level stays at time scale 0
	/// until PreRestart unpauses it.
	/// </summary>
	protected virtual void Start()
	{
		CurrentLevel = this;
		if (GameCam == null) {
			GameCam = Object.FindObjectOfType<GameCamera>();
		}
		GenerateBall();
		line = Object.Instantiate(MonoSingleton<Assets>.Instance.playerLinePrefab);
		line.transform.SetParent(this.transform);

		spawnParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.spawnInParticles);
		spawnParticles.transform.SetParent(this.transform);
		winParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.winLevelParticles);
		winParticles.transform.SetParent(this.transform);
		pickupParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.pickupParticles);
		pickupParticles.transform.SetParent(this.transform);
		ballBounceParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.bounceParticlePrefab);
		ballBounceParticles.transform.SetParent(this.transform);
		lineBounceParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.lineBounceParticles);
		lineBounceParticles.transform.SetParent(this.transform);
		bouncyWallParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.bouncyWallParticles);
		bouncyWallParticles.transform.SetParent(this.transform);
		wallSmashParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.wallSmashParticles);
		wallSmashParticles.transform.SetParent(this.transform);
		ballDeathBlastParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.ballDeathBlastParticles);
		ballDeathBlastParticles.transform.SetParent(this.transform);
		ballDeathParticles = Object.Instantiate(MonoSingleton<Assets>.Instance.ballDeathParticles);
		// The death burst is parented to the blast effect and offset 27 units along z, so placing
		// the blast in BallDieAnimation also places the burst.
		ballDeathParticles.transform.SetParent(ballDeathBlastParticles.transform);
		ballDeathParticles.transform.localPosition = Vector3.forward * 27;
		// Gravity is set on every level start, replacing any value left by a previous level.
		Physics2D.gravity = Vector2.down * 10;

		var background = Object.Instantiate(MonoSingleton<Assets>.Instance.levelThemeObject);
		background.transform.SetParent(this.transform);

		deaths = DeathPointManager.GetCurrentDeathPoints();

		PauseGame(true);
	}

	/// <summary>
	/// Replaces any existing ball with one built from the current character's prefab, placed at the
	/// level origin and hidden until the spawn animation shows it.
	/// </summary>
	public void GenerateBall()
	{
		if (ball != null) {
			Object.Destroy(ball.gameObject);
		}

		var ballPrefab = MonoSingleton<Assets>.Instance.GetBallPrefab(DCharacter.Current);

		ball = Object.Instantiate(ballPrefab);
		ball.transform.SetParent(this.transform);
		ball.transform.localPosition = Vector3.zero;
		ball.Hide();
	}

	/// <summary>
	/// Runs from LoadLevel before Start; Start repeats the camera lookup only if the camera is
	/// still empty.
	/// </summary>
	private void Init(string levelName)
	{
		LevelName = levelName;
		if (GameCam == null)
		{
			GameCam = Object.FindObjectOfType<GameCamera>();
		}
	}

	public void RestartLevel(bool fullReset = false, bool restartFromPause = false)
	{
		// This uses the checkpointPieceIndex to determine if this level is
		// starting from the begining

		if (restartFromPause && ScoreManager.DistanceSinceRestart > 0.25f)
        {
			// Restarting from the pause menu counts as a death only once the ball has travelled
			// more than 0.25 since the last restart.
			IncrementDeaths();
		}

		// Three reset levels apply. A full reset, or a run with no checkpoint, folds the run into
		// total stats and clears everything. Marathon and Switching past a checkpoint clear the
		// general stats without folding them in. Other modes with a checkpoint use the lighter
		// death reset.
		if (fullReset || checkpointPieceIndex == -1)
		{
			ScoreManager.UpdateToTotalStats();
			ScoreManager.FullResetGeneralStats();
		}
		else if (GameType == GameType.Marathon || GameType == GameType.Switching)
		{
			ScoreManager.FullResetGeneralStats();
		}
		else
		{
			ScoreManager.DeathResetGeneralStats();
		}

		if (!fullReset)
		{
			isRestart = true;
		}
		else
		{
			isRestart = false;
		}

		// PreRestart unpauses and clears the result flags, then PostRestart resets the line,
		// camera and ball, so the spawn coroutine below starts from a hidden ball at its reset
		// position.
		PreRestart(fullReset);
		PostRestart();

		StartCoroutine(BallSpawnAnimation());

		// Keys 2, 3, 4, 5 and 8 carry the game type name, the level name, the date or the level
		// number, the current distance to two decimals, and the best distance. Revive, BallDied
		// and Win reuse the same layout.
		var logParams = new Dictionary<int, string>();
		logParams.Add(2, System.Enum.GetName(typeof(GameType), CurrentLevel.GameType));
		logParams.Add(3, CurrentLevel.LevelName);

		if ((CurrentLevel.GameType == GameType.DailyEndless) || (CurrentLevel.GameType == GameType.DailySetLevel))
		{
			logParams.Add(4, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			logParams.Add(4, CurrentLevel.LevelNum.ToString());
		}
		
		logParams.Add(5, CurrentLevel.GetCurrentDistance().ToString("0.00"));
		logParams.Add(8, CurrentLevel.GetBestDistance().ToString());

		// Each mode logs a Restart event with its death count once the level or mode has been
		// played, and otherwise a FirstPlayed event with a count of 1. The level number is padded
		// to three digits, so level 7 logs as "007". GameType values not listed log nothing.
		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
				if (ScoreManager.IsSetLevelPlayed(LevelName))
				{
					Data.Analytics.Restart.LogEvent(ScoreManager.GetDeathsForSetLevel(LevelName), System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				}
				else
                {
					Data.Analytics.FirstPlayed.LogEvent(1, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				}
				break;
			case GameType.Marathon:
				// Marathon and Switching set their played flags here, on the first logged restart,
				// and send no parameters with that first event.
				if (ScoreManager.IsMarathonPlayed())
				{
					Data.Analytics.Restart.LogEvent(ScoreManager.GetDeathsForMarathon(), System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, "Marathon", logParams);
				}
				else
                {
					Data.Analytics.FirstPlayed.LogEvent(1, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, "Marathon", null);
					ScoreManager.SetMarathonPlayed();
				}
				break;
			case GameType.DailySetLevel:
				if (ScoreManager.IsDailyPlayed())
				{
					Data.Analytics.Restart.LogEvent(ScoreManager.GetDeathsForDaily(), System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				}
				else
                {
					Data.Analytics.FirstPlayed.LogEvent(1, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				}
				break;
			case GameType.DailyEndless:
				if (ScoreManager.IsDailyEndlessPlayed())
				{
					Data.Analytics.Restart.LogEvent(ScoreManager.GetDeathsForDailyEndless(), System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				}
				else
                {
					Data.Analytics.FirstPlayed.LogEvent(1, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				}
				break;
			case GameType.MinimumBounces:
				if (ScoreManager.IsMinBounceLevelPlayed(LevelName))
				{
					Data.Analytics.Restart.LogEvent(ScoreManager.GetDeathsForMinBounceLevel(LevelName), System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				}
				else
				{
					Data.Analytics.FirstPlayed.LogEvent(1, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				}
				break;
			// Switching is logged and counted under the survival records.
			case GameType.Switching:
				if (ScoreManager.IsSurvivalPlayed())
				{
					Data.Analytics.Restart.LogEvent(ScoreManager.GetDeathsForSurvival(), System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, "Survival", logParams);
				}
				else
                {
					Data.Analytics.FirstPlayed.LogEvent(1, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, "Survival", null);
					ScoreManager.SetSurvivalPlayed();
				}
				break;

		}
	}

	/// <summary>
	/// Clears the death and win flags and sets the game time scale back to 1, which also cancels
	/// any unpause countdown.
	/// </summary>
	protected virtual void PreRestart(bool fullReset)
	{
		didBallDie = false;
		didWinLevel = false;

		PauseGame(false);
	}

	/// <summary>
	/// Resets everything a run touches: it refreshes the pickup display, clears the revive flag,
	/// disables and clears the line, points the camera back at the ball, hides the reset ball,
	/// clears leftover death particles and zeroes the countdown. FrozenUntilInput is set so the
	/// ball waits for the player's first input.
	/// </summary>
	protected virtual void PostRestart()
	{
		if (GameScreen.Instance != null)
			GameScreen.Instance.PickupCollected();
		revived = false;
		line.CanDraw = false;
		line.Reset();
		GameCam.Reset(ball);
		FrozenUntilInput = true;

		ball.Reset();
		ball.Hide();

		CleanupDeathParticles();

		unpauseTimer = 0;

		if (GameScreen.Instance != null)
		{
			GameScreen.Instance.HideUnpauseTimer();
		}
	}

	/// <summary>
	/// -1 means no checkpoint has been reached; RestartLevel treats that like a full reset and
	/// folds the run into total stats.
	/// </summary>
	protected int checkpointPieceIndex = -1;

	/// <summary>
	/// After a short wait it plays the spawn sound and particles at the ball, allows line drawing,
	/// and shows the ball 0.75 s later. If the player has not drawn a line yet, the ball is frozen
	/// until first input; if one is already drawn, the game starts straight away.
	/// playingIntroAnimation blocks UnfreezeBallIfFirstInput throughout.
	/// </summary>
	private IEnumerator BallSpawnAnimation()
	{
		yield return new WaitForSeconds(0.01f);

		playingIntroAnimation = true;
		Data.AudioSet.GameStart.PlayRandomSound();

		Vector3 particlesPos = ball.transform.position;
		particlesPos.z = 0.5f;
		spawnParticles.transform.position = particlesPos;
		spawnParticles.Play();

		line.CanDraw = true;

		yield return new WaitForSeconds(0.75f);

		ball.Show();
		if (!line.drawn)
		{
			ball.Freeze(true);
		}
		else if (MonoSingleton<UIScreenManager>.IsInstantiated)
		{
			GameScreen.Instance.OnGameStart();
		}

		playingIntroAnimation = false;

		yield break;
	}

	/// <summary>
	/// Hides the ball and plays the blast half a unit off the hit surface along its normal. It then
	/// emits 40 death particles, 10 in each of four theme colours, by changing the start colour
	/// between bursts. It ends with a screen shake and the subclass death marker.
	/// </summary>
	private void BallDieAnimation(Vector3 pos, Vector3 normal)
	{
		ball.Hide();

		Vector3 particlesPos = pos + normal * 0.5f;
		particlesPos.z = 0.5f;
		ballDeathBlastParticles.transform.position = particlesPos;
		ballDeathBlastParticles.Play();

		ballDeathParticles.startColor = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_player);
		ballDeathParticles.Emit(10);
		ballDeathParticles.startColor = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_mode1B);
		ballDeathParticles.Emit(10);
		ballDeathParticles.startColor = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_mode2B);
		ballDeathParticles.Emit(10);
		ballDeathParticles.startColor = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_mode3B);
		ballDeathParticles.Emit(10);

		GameCam.SetScreenshake(0.5f, 0.75f);

        GetDeathPointPos();
	}

    /// <summary>
    /// Logs a Revive event, then puts the ball back at its revive position with zero velocity and
    /// replays the spawn animation. Unlike a restart, it resets no scores or stats; revived is set
    /// last so that ReturnToUI offers no second revive.
    /// </summary>
    public void Revive()
    {
		var logParams = new Dictionary<int, string>();
		logParams.Add(2, System.Enum.GetName(typeof(GameType), CurrentLevel.GameType));
		logParams.Add(3, CurrentLevel.LevelName);

		if ((CurrentLevel.GameType == GameType.DailyEndless) || (CurrentLevel.GameType == GameType.DailySetLevel))
		{
			logParams.Add(4, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			logParams.Add(4, CurrentLevel.LevelNum.ToString());
		}

		logParams.Add(5, CurrentLevel.GetCurrentDistance().ToString());
		logParams.Add(8, CurrentLevel.GetBestDistance().ToString());

		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
			case GameType.MinimumBounces:
				Data.Analytics.Revive.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				break;
			case GameType.Marathon:
				Data.Analytics.Revive.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, string.Empty, logParams);
				break;
			case GameType.DailySetLevel:
				Data.Analytics.Revive.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				break;
			case GameType.DailyEndless:
				Data.Analytics.Revive.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				break;
		}

        line.CanDraw = true;
        line.Reset();

        didBallDie = false;
        FrozenUntilInput = true;

        // The ball is unfrozen before its velocity and position are set, then frozen again so it
        // waits for the spawn animation and the first input.
        ball.Freeze(false);
        ball.ballRigidBody.velocity = Vector2.zero;
        ball.transform.position = ball.revivePosition;

        ball.Freeze(true);
        StartCoroutine(BallSpawnAnimation());

        CleanupDeathParticles();

		revived = true;
    }

	public virtual void OnLineBounce()
	{
		GameScreen.Instance.OnLineBounce();
	}

	/// <summary>
	/// Acts once per spawn: only after the intro animation and only while FrozenUntilInput is set.
	/// It then clears the flag, so later inputs do nothing here.
	/// </summary>
	public virtual void UnfreezeBallIfFirstInput()
	{
		if (!playingIntroAnimation && FrozenUntilInput)
		{
			FrozenUntilInput = false;
			ball.Freeze(false);
			if (MonoSingleton<UIScreenManager>.IsInstantiated)
			{
				GameScreen.Instance.OnGameStart();
			}
		}
	}

	/// <summary>
	/// Both branches reset the line's lock time; setting unpauseTimer to -1 cancels any countdown
	/// in progress.
	/// </summary>
	public void PauseGame(bool paused)
	{
		if (paused)
		{
			Timers.GameTimeScale = 0;
			line.ResetLockTime();
		}
		else
		{
			Timers.GameTimeScale = 1;
			line.ResetLockTime();
		}
		unpauseTimer = -1;
	}

	public void UITouched()
	{
		line.ResetLockTime();
	}

	/// <summary>
	/// Keeps the game paused and starts a 3 s countdown; Update counts it down with UI time and
	/// unpauses when it reaches zero.
	/// </summary>
	public void UnpauseWithPauseTimer()
	{
		Timers.GameTimeScale = 0;
		unpauseTimer = 3;
		Debug.Log("Timer started");
	}

	/// <summary>
	/// Logs the failure, then records the death. Order matters: didBallDie is set before SetScores,
	/// so achievements count the death and no minimum-bounce best is saved, and IncrementDeaths
	/// follows SetScores. GameOver then disables the line, converts pickups and schedules the
	/// return to the menus.
	/// </summary>
	public virtual void BallDied(Vector3 pos, Vector3 normal)
	{
		var logParams = new Dictionary<int, string>();
		logParams.Add(2, System.Enum.GetName(typeof(GameType), CurrentLevel.GameType));
		logParams.Add(3, CurrentLevel.LevelName);

		if ((CurrentLevel.GameType == GameType.DailyEndless) || (CurrentLevel.GameType == GameType.DailySetLevel))
		{
			logParams.Add(4, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			logParams.Add(4, CurrentLevel.LevelNum.ToString());
		}
		
		logParams.Add(5, CurrentLevel.GetCurrentDistance().ToString());
		// Key 6 logs the death height relative to the current death piece's local y.
		logParams.Add(6, (pos.y - GetDeathPieceLocalY()).ToString());
		logParams.Add(8, CurrentLevel.GetBestDistance().ToString());
		Data.AudioSet.Death.PlayRandomSound();

		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
			case GameType.MinimumBounces:
				Data.Analytics.Failed.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				break;
			case GameType.Marathon:
				Data.Analytics.Failed.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, string.Empty, logParams);
				break;
			case GameType.DailySetLevel:
				Data.Analytics.Failed.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				break;
			case GameType.DailyEndless:
				Data.Analytics.Failed.LogEvent((long)GetCurrentDistancePercent()*100, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				break;
			case GameType.Switching:
				// Switching logs its bounce count rather than a distance percentage.
				Data.Analytics.Failed.LogEvent(SwitchingLevel.bounces, System.Enum.GetName(typeof(GameType), GameType), string.Empty, string.Empty, logParams);
				break;
		}

		line.Reset();
		deathsThisRun++;

		didBallDie = true;
		BallDieAnimation(pos, normal);

        SetScores(false);
		IncrementDeaths();
		GameOver();
	}

	/// <summary>
	/// Adds one death to the record for the current mode; Switching counts under survival, and
	/// modes not listed record nothing.
	/// </summary>
	private void IncrementDeaths()
	{
		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
				ScoreManager.IncrementDeathsForSetLevel(LevelName);
				break;
			case GameType.Marathon:
				ScoreManager.IncrementDeathsForMarathon();
				break;
			case GameType.DailySetLevel:
				ScoreManager.IncrementDeathsForDaily();
				break;
			case GameType.DailyEndless:
				ScoreManager.IncrementDeathsForDailyEndless();
				break;
			case GameType.MinimumBounces:
				ScoreManager.IncrementDeathsForMinBounceLevel(LevelName);
				break;
			case GameType.Switching:
				ScoreManager.IncrementDeathsForSurvival();
				break;
		}
	}

	/// <summary>
	/// Also runs from UnloadLevel. The menu return is skipped while UIScreenManager is already
	/// transitioning.
	/// </summary>
	public void GameOver()
	{
		line.CanDraw = false;
		ConvertPickupsToCoins(false);
		if (!UIScreenManager.Transitioning)
		{
			StartCoroutine(DelayLoseReturnToUI());
		}
	}

	private IEnumerator HackRestart()
	{
		line.Reset();
		yield return new WaitForSeconds(3);
		RestartLevel();
		yield break;
	}

	/// <summary>
	/// Records the finish and schedules the win sequence before logging. In MinimumBounces the run
	/// counts as won only when BouncesRemaining is zero or more, so 0 left wins and -1 loses, and
	/// didWinLevel follows that result.
	/// </summary>
	public virtual void Win()
	{
        didWinLevel = true;
		line.Reset();

		ConvertPickupsToCoins(true);
		line.CanDraw = false;

		if (GameType == GameType.MinimumBounces)
		{
			bool didWin = ScoreManager.BouncesRemaining >= 0;
			didWinLevel = didWin;
			SetScores(didWin);
		}
		else
		{
			SetScores(true);
		}

		if (!UIScreenManager.Transitioning)
		{
			StartCoroutine(DelayWinReturnToUI());
		}


		var logParams = new Dictionary<int, string>();
		logParams.Add(2, System.Enum.GetName(typeof(GameType), CurrentLevel.GameType));
		logParams.Add(3, CurrentLevel.LevelName);

		if ((CurrentLevel.GameType == GameType.DailyEndless) || (CurrentLevel.GameType == GameType.DailySetLevel))
		{
			logParams.Add(4, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()));
		}
		else
		{
			logParams.Add(4, CurrentLevel.LevelNum.ToString());
		}

		logParams.Add(5, CurrentLevel.GetCurrentDistance().ToString());
		logParams.Add(8, CurrentLevel.GetBestDistance().ToString());

		// A level completed with zero recorded deaths logs CompletedFirst with the current time,
		// otherwise Completed; only set, community and daily set levels log completion here.
		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
				if (ScoreManager.GetDeathsForSetLevel(LevelName) == 0)
				{
					Data.Analytics.CompletedFirst.LogEvent((long)ScoreManager.CurrentTime, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				}
				else
                {
					Data.Analytics.Completed.LogEvent((long)ScoreManager.CurrentTime, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, CurrentLevel.LevelNum.ToString("000"), logParams);
				}
				break;
			case GameType.DailySetLevel:
				if (ScoreManager.GetDeathsForDaily() == 0)
				{
					Data.Analytics.CompletedFirst.LogEvent((long)ScoreManager.CurrentTime, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				}
				else
                {
					Data.Analytics.Completed.LogEvent((long)ScoreManager.CurrentTime, System.Enum.GetName(typeof(GameType), this.GameType), string.Empty, StringHelpers.FormatTimeDDMMYY(UnbiasedTime.Instance.Now()), logParams);
				}
				break;
		}
	}

    /// <summary>
    /// Over 0.3 s of game time, the ball's velocity and gravity scale are multiplied by 0.925 each
    /// frame; at 60 frames per second that is about 18 frames, leaving roughly a quarter of each.
    /// The ball is then frozen and the win particles play. The win animation starts 0.35 s later
    /// and the menus follow 0.65 s after that.
    /// </summary>
    private IEnumerator DelayWinReturnToUI()
    {
		float timer = 0;

		while (timer < 0.3f)
        {
			timer += Timers.GameDT;
			ball.ballRigidBody.velocity *= 0.925f;
			ball.ballRigidBody.gravityScale *= 0.925f;
			yield return 0;
        }
		ball.Freeze(true);
		winParticles.transform.position = ball.transform.position;
		winParticles.Play();

		yield return new WaitForSeconds(0.35f);

		ball.PlayWinAnim();

        yield return new WaitForSeconds(0.65f);

        ReturnToUI();
    }

    /// <summary>
    /// Leaves 0.75 s for the death animation before switching screens.
    /// </summary>
    private IEnumerator DelayLoseReturnToUI()
	{
		yield return new WaitForSeconds(0.75f);
		ReturnToUI();
		yield break;
	}

    /// <summary>
    /// Acts only while the game menu is showing. Both reward flags are cleared first, and are
    /// raised again only when a rewarded ad is ready or the game runs in the editor.
    /// </summary>
    private void ReturnToUI() {
		if (UIScreenManager.CurrentMenu == UIMenus.Game)
		{
			GameEndAdsScreen.ShowReviveReward = false;
			GameEndAdsScreen.ShowDoubleCoinsReward = false;

			if (AdsManager.IsSupersonicRewardReady 
				|| Application.platform == RuntimePlatform.OSXEditor 
				|| Application.platform == RuntimePlatform.WindowsEditor)
			{
				// A revive is offered only in community, marathon and both daily modes; plain set
				// levels get none. The run must not have revived or won, must have no revive video
				// pending, and must have covered at least 0.75 since the restart.
				if (!revived && !didWinLevel && !GameEndAdsScreen.NeedToShowReviveVideo && !revived && ScoreManager.DistanceSinceRestart >= 0.75f)
				{
					switch (GameType)
					{
						case GameType.SetLevel:
							break;
						case GameType.CommunitySetLevel:
							GameEndAdsScreen.ShowReviveReward = true;
							break;
						case GameType.Marathon:
							GameEndAdsScreen.ShowReviveReward = true;
							break;
						case GameType.DailySetLevel:
							GameEndAdsScreen.ShowReviveReward = true;
							break;
						case GameType.DailyEndless:
							GameEndAdsScreen.ShowReviveReward = true;
							break;
					}
				}

				// Double coins are offered outside set and community levels once the run's coins
				// reach the configured minimum.
				if (GameType != GameType.SetLevel
					&& GameType != GameType.CommunitySetLevel
					&& ScoreManager.CurrentCoins >= GameSettings.MinCoinsForDoubleCoinsReward)
				{
					GameEndAdsScreen.ShowDoubleCoinsReward = true;
				}
			}

			// Any pending revive video or reward routes to the ads screen; otherwise the plain end
			// screen opens.
			if (GameEndAdsScreen.NeedToShowReviveVideo
				|| GameEndAdsScreen.ShowDoubleCoinsReward
				|| GameEndAdsScreen.ShowReviveReward)
			{
				UIScreenManager.SwitchScreen(UIMenus.GameEndAds, 2);
			}
			else
			{
				UIScreenManager.SwitchScreen(UIMenus.GameEnd, 2);
			}
		}
    }

	/// <summary>
	/// Tells whether the run is close to the level end or a checkpoint. With 10 pieces the end lies
	/// at 11, and with a margin of 2 any distance from 9 up to but not including 11 counts. For
	/// checkpoints, with a frequency of 5 and a margin of 2, a distance of 13.5 gives 13.5 % 5 =
	/// 3.5, which is at least 3, so it counts.
	/// </summary>
	protected virtual bool IsNearEndOrCheckpoint(bool checkEnd, bool checkCheckpoints)
	{
		if (checkEnd
			&& levelPiecesCount >= 0
			&& GetCurrentDistance() < levelPiecesCount + 1 // We havent passed the end
			&& GetCurrentDistance() >= (levelPiecesCount + 1) - GameSettings.MinDistanceFromCheckpointForReviveReward) // But we are big enough to show the revive video
		{
			return true;
		}
		else if (checkCheckpoints
			&& (ScoreManager.CurrentDistance % GameSettings.CheckpointFrequency) >= GameSettings.CheckpointFrequency - GameSettings.MinDistanceFromCheckpointForReviveReward) // We are close to a checkpoing
		{
			return true;
		}

		return false;
    }

	/// <summary>
	/// Achievements are updated before any score is stored, so they see the saved state from before
	/// this run, such as whether the level or the daily was already complete. Leaderboards are
	/// submitted afterwards, from the stored bests.
	/// </summary>
	private void SetScores(bool won)
	{
		UpdateAchievments(won);

		isNewBestTime = false;

		// Set the relevent scores
		switch (GameType)
		{
			case GameType.SetLevel:
				ScoreManager.SetDistanceForSetLevel(LevelName, ScoreManager.CurrentDistance);
				if (won)
				{
					isNewBestTime = ScoreManager.SetTimeForSetLevel(LevelName, ScoreManager.CurrentTime);
					ScoreManager.SetLevelCompleted(LevelName);
				}
				break;
			case GameType.CommunitySetLevel:
				// The distance result stands unless the level was won, in which case the time
				// result replaces it.
				isNewBestTime = ScoreManager.SetDistanceForSetLevel(LevelName, ScoreManager.CurrentDistance);
				if (won)
				{
					isNewBestTime = ScoreManager.SetTimeForSetLevel(LevelName, ScoreManager.CurrentTime);
					ScoreManager.SetLevelCompleted(LevelName);
				}
				break;
			case GameType.Marathon:
				isNewBestTime = ScoreManager.SetDistanceForMarathon(ScoreManager.CurrentDistance);
				break;
			case GameType.DailySetLevel:
				if (won)
				{
					isNewBestTime = ScoreManager.SetTimeForDaily(ScoreManager.CurrentTime);
					ScoreManager.SetDailyCompleted();
				}
				break;
			case GameType.DailyEndless:
				isNewBestTime = ScoreManager.SetDistanceForDailyEndless(ScoreManager.CurrentDistance);
				break;
			case GameType.MinimumBounces:
				if (won)
				{
					ScoreManager.SetMinBounceLevelComplete(LevelName);
				}
				
				// A minimum-bounce best is saved only when the ball did not die.
				isNewBestTime = false;
				if (!didBallDie)
				{
					isNewBestTime = ScoreManager.SetMinBounceBest(LevelName, ScoreManager.CurrentBounces);
				}
				break;
			case GameType.Switching:
				isNewBestTime = ScoreManager.SetSurvivalBest(SwitchingLevel.bounces);
				break;
		}

		// Submit the leaderboard scores
		SubmitLeaderboardScore(won);
	}

	private void UpdateAchievments(bool won)
	{
		// Distance in tenths, truncated: 12.37 becomes 123.
		int distanceToTenthsFF = (int)(ScoreManager.CurrentDistance * 10.0f);

		// Achievements based on level type
		switch (CurrentLevel.GameType)
		{
			case GameType.SetLevel:
				// Completion => Completed Levels
				int numCompleted = ScoreManager.GetTotalCompletedSetLevels() + (won && !ScoreManager.IsSetLevelComplete(LevelName) ? 1 : 0);
				Data.Achievements.Finish_01.SetAchievementValue(numCompleted, false);
				Data.Achievements.Finish_10.SetAchievementValue(numCompleted, false);
				Data.Achievements.Finish_25.SetAchievementValue(numCompleted, false);
				if (numCompleted == Data.SetLevels.Length)
				{
					Data.Achievements.Finish_All.UnlockAchievement();
				}

				// Completion => Perfect Level
				int numPerfects = ScoreManager.GetPerfectLevelCount();
				if (numPerfects >= 1)
				{
					Data.Achievements.Perfect_01.UnlockAchievement();
				}
				if (numPerfects == Data.SetLevels.Length)
				{
					Data.Achievements.Perfect_All.UnlockAchievement();
				}
				break;
			case GameType.CommunitySetLevel:
				if (won)
				{
					// Community achievements and leaderboards use one-based, two-digit names:
					// LevelNum 0 maps to "Community_Level_01".
					Data.Achievements["Community_Level_" + (LevelNum + 1).ToString("00")].UnlockAchievement();
				}
				break;
			case GameType.Marathon:
				// Marathon => Distance from Start
				Data.Achievements.Endless_50.SetAchievementValue(distanceToTenthsFF, false);
				Data.Achievements.Endless_250.SetAchievementValue(distanceToTenthsFF, false);
				Data.Achievements.Endless_500.SetAchievementValue(distanceToTenthsFF, false);
				Data.Achievements.Endless_9001.SetAchievementValue(distanceToTenthsFF, false);
				Data.Achievements.Endless_100000.SetAchievementValue(distanceToTenthsFF, false);
				break;
			case GameType.DailySetLevel:
				// Daily Challenge => Beat a Daily Challenge
				if (!ScoreManager.IsDailyComplete() && won)
				{
					Data.Achievements.Daily_01.IncrementAchievement(1);
					Data.Achievements.Daily_10.IncrementAchievement(1);
					Data.Achievements.Daily_25.IncrementAchievement(1);
					if (ScoreManager.GetDeathsForDaily() == 0)
					{
						Data.Achievements.Daily_DontDie.UnlockAchievement();
					}
				}
				break;
			case GameType.DailyEndless:
				// Daily Endless => Distance from Start
				Data.Achievements.DailyEndless_100.SetAchievementValue(distanceToTenthsFF, false);
				Data.Achievements.DailyEndless_500.SetAchievementValue(distanceToTenthsFF, false);
				break;
		}

		// General Achievements
		if (didBallDie)
		{
			Data.Achievements.Die_5.IncrementAchievement(1);
			Data.Achievements.Die_50.IncrementAchievement(1);
			Data.Achievements.Die_100.IncrementAchievement(1);
			Data.Achievements.Die_1000.IncrementAchievement(1);
		}
		// Under10 counts consecutive deaths that came less than 10 units after a restart; any
		// finish, or any death further out, sets it back to 0.
		if (didBallDie && ScoreManager.DistanceSinceRestart < 10.0f)
		{
			Data.Achievements.Under10.IncrementAchievement(1);
		}
		else
		{
			Data.Achievements.Under10.SetAchievementValue(0, true);
		}

		// Deaths in a row
		Data.Achievements.Finish_25Deaths.SetAchievementValue(deathsThisRun, false);
	}

	/// <summary>
	/// Distances are scaled by 10 for the leaderboards and times by 1, and the daily boards are
	/// chosen by a day-of-week suffix. Set levels submit the perfect-level count rather than a
	/// time.
	/// </summary>
	private void SubmitLeaderboardScore(bool won)
	{
		// Submit the leaderboard scores
		switch (GameType)
		{
			case GameType.SetLevel:
				if (won)
				{
					Data.Leaderboards.Crowns.SubmitLeaderboardScore(ScoreManager.GetPerfectLevelCount());
				}
				break;
			case GameType.CommunitySetLevel:
				Data.Leaderboards["Community_Distance_" + (LevelNum + 1).ToString("00")].SubmitLeaderboardScore(ScoreManager.GetDistanceForSetLevel(LevelName) * 10);
				if (won)
				{
					Data.Leaderboards["Community_Time_" + (LevelNum + 1).ToString("00")].SubmitLeaderboardScore(ScoreManager.GetTimeForSetLevel(LevelName) * 1);
				}
				break;
			case GameType.Marathon:
				Data.Leaderboards.Marathon.SubmitLeaderboardScore(ScoreManager.GetDistanceForMarathon() * 10);
				break;
			case GameType.DailySetLevel:
				if (won)
				{
					Data.Leaderboards["DailyChallenge" + DLeaderboard.GetDayOfWeekForLeaderboard()].SubmitLeaderboardScore(ScoreManager.GetTimeForDaily() * 1);
				}
				break;
			case GameType.DailyEndless:
				Data.Leaderboards["DailyEndless" + DLeaderboard.GetDayOfWeekForLeaderboard()].SubmitLeaderboardScore(ScoreManager.GetDistanceForDailyEndless() * 10);
				break;
			case GameType.Switching:
				Data.Leaderboards.Survival.SubmitLeaderboardScore(ScoreManager.GetBestSurvivalScore());
				break;
		}
	}

	/// <summary>
	/// Plays the pickup effect and hides the pickup, then refreshes the game screen.
	/// </summary>
	public virtual void PickupCollected(Pickup pickup)
	{
		SetPickupCollected(pickup);
        GameScreen.Instance.PickupCollected();
    }

    /// <summary>
    /// The particles and their birth sub-emitter take the pickup's sprite colour and are placed at
    /// z 30. The pickup is deactivated rather than destroyed.
    /// </summary>
    public virtual void SetPickupCollected(Pickup pickup)
    {
        pickupParticles.transform.position = new Vector3(pickup.transform.position.x, pickup.transform.position.y, 30);
        pickupParticles.startColor = pickup.GetComponentInChildren<SpriteRenderer>().color;
        pickupParticles.subEmitters.birth0.startColor = pickup.GetComponentInChildren<SpriteRenderer>().color;
        pickupParticles.Play();

        pickup.gameObject.SetActive(false);
    }

	/// <summary>
	/// Called with false from GameOver and with true from Win.
	/// </summary>
	protected abstract void ConvertPickupsToCoins(bool didWin);

	public abstract float GetTotalDistance();
	/// <summary>
	/// Feeds the Revive and Failed analytics events.
	/// </summary>
	public abstract float GetCurrentDistancePercent();

	/// <summary>
	/// Runs the unpause countdown. While unpauseTimer is above 0 it drops by UI time each frame and
	/// updates the on-screen count; at 0 or below, PauseGame(false) unpauses, which sets the timer
	/// to -1.
	/// </summary>
	protected virtual void Update()
	{
		if (unpauseTimer > 0)
		{
			unpauseTimer -= Timers.UIDT;
			if (unpauseTimer <= 0)
			{
				Debug.Log("Timer finished");
				PauseGame(false);
				GameScreen.Instance.HideUnpauseTimer();
			}
			else
			{
				GameScreen.Instance.SetUnpauseTimer(unpauseTimer);
			}
		}

		if (IsPaused)
		{
			return;
		}
	}

	protected virtual void LateUpdate()
	{

	}

    /// <summary>
    /// The bounce burst is turned so its forward axis follows the surface normal. The line burst
    /// grows with the line's length but has a floor: a length of 5 gives 0.5 and a length of 1
    /// gives 0.25.
    /// </summary>
    public void SpawnBounceParticles(Vector3 position, Vector3 normal)
    {
        ballBounceParticles.transform.position = new Vector3(position.x, position.y, 1);
        ballBounceParticles.transform.rotation = Quaternion.FromToRotation(Vector3.forward, normal);
        ballBounceParticles.Play();

        lineBounceParticles.transform.position = ballBounceParticles.transform.position;
        lineBounceParticles.startSize = Mathf.Max(line.length * .1f, .25f);
        lineBounceParticles.Play();
    }

	public void SpawnBouncyWallParticles(Vector3 position)
	{
		bouncyWallParticles.transform.position = new Vector3(position.x, position.y, 30);
		bouncyWallParticles.Play();
	}

	/// <summary>
	/// Emits particles over the wall's area, using the absolute scale so mirrored walls still give
	/// a positive box. A 2 by 4 wall with multiplier 1 emits floor(2 × 4 × 2.5) = 20 particles.
	/// </summary>
	public void SpawnSmashParticles(Transform wall, float multiplyer = 1.0f)
	{
        Vector3 pos = wall.transform.position;
		pos.z = 27;
		wallSmashParticles.transform.position = pos;

		Vector3 scale = wall.transform.lossyScale;
		if (scale.x < 0) scale.x = -scale.x;
		if (scale.y < 0) scale.y = -scale.y;
		scale.z = 0;
		var shape = wallSmashParticles.shape;
		shape.box = scale;

		wallSmashParticles.Emit(Mathf.FloorToInt(scale.x * scale.y * 2.5f * multiplyer));
	}

    /// <summary>
    /// Clears leftover death particles on restart and revive.
    /// </summary>
    private void CleanupDeathParticles()
    {
        ballDeathParticles.Clear();
    }

    /// <summary>
    /// Instantiates a death marker under the given container at z 7.5.
    /// </summary>
    protected void SpawnDeathPoint(Transform container, Vector3 localPos)
    {
        localPos.z = 7.5f;
        Transform deathPointTrans = Object.Instantiate(MonoSingleton<Assets>.Instance.deathPoint);
        deathPointTrans.SetParent(container.transform);
        deathPointTrans.localPosition = localPos;
	}

	public int GetBounces()
	{
		return ScoreManager.CurrentBounces;
	}

	public float GetCurrentDistance()
	{
		return ScoreManager.CurrentDistance;
	}

	/// <summary>
	/// DailySetLevel reports the current distance as its best; modes not listed return 0.
	/// </summary>
	public float GetBestDistance()
	{
		switch (GameType)
		{
			case GameType.DailySetLevel:
				return GetCurrentDistance();
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
				return ScoreManager.GetDistanceForSetLevel(LevelName);
			case GameType.Marathon:
				return ScoreManager.GetDistanceForMarathon();
			case GameType.DailyEndless:
				return ScoreManager.GetDistanceForDailyEndless();
		}

		return 0;
	}

	/// <summary>
	/// Only the listed modes have a death record read here; the rest, Switching included, return 0.
	/// </summary>
	public int GetDeaths()
	{
		switch (GameType)
		{
			case GameType.SetLevel:
			case GameType.CommunitySetLevel:
				return (ScoreManager.GetDeathsForSetLevel(LevelName));
			case GameType.Marathon:
				return (ScoreManager.GetDeathsForMarathon());
			case GameType.DailySetLevel:
				return (ScoreManager.GetDeathsForDaily());
			case GameType.DailyEndless:
				return (ScoreManager.GetDeathsForDailyEndless());
			case GameType.MinimumBounces:
				return (ScoreManager.GetDeathsForMinBounceLevel(LevelName));
		}

		return 0;
	}
}
