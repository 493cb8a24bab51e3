using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Level parts: procedural generation and difficulty, live pieces and checkpoints, set-level coins, and the
/// ball's death and win branches.</summary>
public class LevelRulesTests
{
    /// <summary>
    /// A fixed seed, so the marathon level is the same on every run.
    /// </summary>
    const int MarathonSeed = -314159265;

    [Fact]
    public void TheSameSeedBuildsTheSameProceduralLevel()
    {
        BuildRunScene();
        // Seeded with 1 so the extra draws are repeatable; the level must not depend on them
        // either way.
        var noise = new System.Random(1);
        // Pieces, flips, pickups and obstacles of the first 200 pieces, with other random draws in between.
        string Level(int levelSeed) => string.Join(" ", Enumerable.Range(0, 200).Select(i =>
        {
            int seed = ProceduralLevel.GetCurrentPieceSeed(levelSeed, i);
            // Draws from UnityEngine.Random between the calls, so a generator that leaned on
            // shared random state would change the level.
            Scramble(noise);
            float difficulty = ProceduralLevel.GetDifficultyEndless(seed, i, 1, 5, 5f, 0.5f, 10);
            Scramble(noise);
            LevelPiece piece = ProceduralLevel.GenerateLevelPiece(seed, i, difficulty);
            Scramble(noise);
            PieceFlipState flip = ProceduralLevel.GeneratePieceFlipState(seed, i, piece);
            Scramble(noise);
            int pickups = ProceduralLevel.GeneratePiecePickupsFlags(seed, i, piece);
            Scramble(noise);
            return piece.name + "/" + flip + "/" + pickups + "/" + ProceduralLevel.GeneratePieceObstacleFlags(seed, i, piece, difficulty);
        }));

        string marathon = Level(MarathonSeed);
        Assert.Equal(marathon, Level(MarathonSeed));
        // A seed one apart already gives a different level.
        Assert.NotEqual(marathon, Level(MarathonSeed + 1));
        // Every piece of a level has a seed of its own.
        Assert.Equal(200, Enumerable.Range(0, 200).Select(i => ProceduralLevel.GetCurrentPieceSeed(MarathonSeed, i)).Distinct().Count());
    }

    [Fact]
    public void GeneratedPiecesKeepToTheDifficulty()
    {
        BuildRunScene();
        LevelPiece[] kinds = Assets.Instance.levelPieces;
        LevelPiece corridor = kinds.Single(p => p.name == "Corridor"), spinner = kinds.Single(p => p.name == "Spinner");
        // 1000 piece seeds from level seed 7, the same list for every difficulty below.
        int[] seeds = Enumerable.Range(0, 1000).Select(i => ProceduralLevel.GetCurrentPieceSeed(7, i)).ToArray();

        // Values just below and at 30 and 60, plus both ends of 0 to 100.
        foreach (float difficulty in new[] { 0f, 29f, 30f, 59f, 60f, 100f })
        {
            var chosen = seeds.Select(s => ProceduralLevel.GenerateLevelPiece(s, 0, difficulty)).ToList();
            Assert.All(chosen, p => Assert.True(p.difficultyFrom <= difficulty, p.name + " at difficulty " + difficulty));
            // Every piece the difficulty allows turns up.
            Assert.Equal(kinds.Count(k => k.difficultyFrom <= difficulty), chosen.Distinct().Count());
        }

        // Obstacles: none below the piece's obstaclesStartAt, at least one from it; none on a piece without any.
        Assert.All(seeds, s => Assert.Equal(0, ProceduralLevel.GeneratePieceObstacleFlags(s, 0, spinner, spinner.obstaclesStartAt - 1)));
        // From obstaclesStartAt on, every seed gives at least one obstacle.
        Assert.All(seeds, s => Assert.NotEqual(0, ProceduralLevel.GeneratePieceObstacleFlags(s, 0, spinner, spinner.obstaclesStartAt)));
        // A corridor gets none even at difficulty 100.
        Assert.All(seeds, s => Assert.Equal(0, ProceduralLevel.GeneratePieceObstacleFlags(s, 0, corridor, 100)));

        // Each pickup place holds a pickup about CoinFrequency of the time.
        int places = seeds.Length * corridor.PickupsCount;
        int shown = seeds.Sum(s => Bits(ProceduralLevel.GeneratePiecePickupsFlags(s, 0, corridor)));
        // ±0.05 around CoinFrequency; at 0.5 with 3000 places, 1350 to 1650 pickups pass.
        Assert.InRange(shown / (float)places, GameSettings.CoinFrequency - 0.05f, GameSettings.CoinFrequency + 0.05f);
    }

    [Fact]
    public void FiniteDifficultyRisesFromStartToEndOverTheLevel()
    {
        const int length = 8, start = 10, end = 90, variation = 5;
        // Seed and piece are both i with no variation, so the value depends only on the piece's
        // position.
        float[] line = Enumerable.Range(0, length + 1).Select(i => ProceduralLevel.GetDifficultyFinite(i, i, start, end, 0, length)).ToArray();
        Assert.Equal(start, line[0]);
        Assert.Equal(end, line[length]);
        // Piece 4 of 8 sits halfway: (10 + 90) / 2 = 50.
        Assert.Equal((start + end) / 2f, line[length / 2]);
        for (int i = 1; i <= length; i++) Assert.True(line[i] > line[i - 1]);

        // The variation moves each piece off the line by less than its size, the same way for the same seed.
        var varied = Enumerable.Range(0, 200).Select(seed => (seed, d: ProceduralLevel.GetDifficultyFinite(seed, 3, start, end, variation, length))).ToList();
        // Piece 3 stays within its line value ± 5 for all 200 seeds.
        Assert.All(varied, v => Assert.InRange(v.d, line[3] - variation, line[3] + variation));
        // The variation must actually move some pieces.
        Assert.True(varied.Select(v => v.d).Distinct().Count() > 1);
        Assert.All(varied, v => Assert.Equal(v.d, ProceduralLevel.GetDifficultyFinite(v.seed, 3, start, end, variation, length)));
    }

    [Fact]
    public void EndlessDifficultyClimbsInStepsOfTenPiecesAndRepeatsEveryThousand()
    {
        // The marathon's settings: start 5, steps 5 high, eased by half at each new step, 10 more every hundred pieces.
        float D(int piece, int variation = 0) => ProceduralLevel.GetDifficultyEndless(piece, piece, variation, 5, 5f, 0.5f, 10);

        for (int i = 1; i < 1000; i++)
        {
            // Every piece that is not a multiple of ten is above the one before.
            if (i % 10 != 0) Assert.True(D(i) > D(i - 1), "rises within a step at piece " + i);
            else
            {
                Assert.True(D(i) < D(i - 1), "eases off at the start of the step at piece " + i);
                Assert.True(D(i) > D(i - 10), "each step starts above the one before at piece " + i);
            }
        }
        // A period of 1000 pieces: piece 1000 equals piece 0, and piece 2437 equals piece 437.
        Assert.Equal(D(0), D(1000));
        Assert.Equal(D(437), D(2437));
        // A variation of 3 keeps each piece within ±3 of its unvaried difficulty.
        Assert.All(Enumerable.Range(0, 300), i => Assert.InRange(D(i, 3), D(i) - 3, D(i) + 3));
    }

    [Fact]
    public void LivePiecesFollowTheBallForwardAndAreRebuiltGoingBack()
    {
        LevelBase level = Play(LevelCommon.LoadMarathonMode);
        Ball ball = Glide(level, 60);
        var first = new Dictionary<int, LevelPiece>();
        var made = new Dictionary<int, string>();

        void Check()
        {
            // Read by reflection because these fields are not public.
            LevelPiece[] live = Field<LevelPiece[]>(level, "livePieces");
            int at = Field<int>(level, "currentPieceIndex");
            // Five consecutive pieces around the ball's, joined end to start, the ball on one of them, no others left.
            Assert.Equal(Enumerable.Range(at - 2, 5), live.Select(p => p.LivePieceIndex));
            for (int i = 1; i < live.Length; i++) Assert.Equal(live[i - 1].EndPoint, live[i].StartPoint);
            Assert.Contains(live, p => p.IsBallWithin(ball.transform.position));
            // Counts only active pieces, so none beyond the five live ones may still be active.
            Assert.Equal(5, level.GetComponentsInChildren<LevelPiece>().Length);
            // A piece index looks the same (kind, flip, place) every time it is made.
            foreach (LevelPiece p in live)
            {
                string look = p.name + " " + p.transform.localScale + " " + p.StartPoint;
                // The first time an index is made, its look and its object are stored for later
                // comparison.
                if (!made.ContainsKey(p.LivePieceIndex)) { made[p.LivePieceIndex] = look; first[p.LivePieceIndex] = p; }
                Assert.Equal(made[p.LivePieceIndex], look);
            }
        }

        // 15 × 0.2 s = 3 s at 60 units/s.
        for (int i = 0; i < 15; i++) { UnityHost.Run(0.2f); Check(); }
        Assert.True(Field<int>(level, "currentPieceIndex") >= 12);
        Assert.Contains(first.Values, p => p.IsHorizontalFlipped); // so flipped pieces were joined too

        Glide(level, -60);
        for (int i = 0; i < 11; i++) { UnityHost.Run(0.2f); Check(); }
        Assert.True(Field<int>(level, "currentPieceIndex") <= 4);
        // The pieces behind were destroyed on the way forward and made again, the same, on the way back.
        LevelPiece[] back = Field<LevelPiece[]>(level, "livePieces");
        // A destroyed Unity object compares equal to null with ==, so this shows the old piece was
        // destroyed and a new one was made.
        Assert.All(back, p => { Assert.NotSame(first[p.LivePieceIndex], p); Assert.True(first[p.LivePieceIndex] == null); });
    }

    [Fact]
    public void CheckpointsComeEveryFrequencyPiecesAheadOfTheLastOne()
    {
        LevelBase level = Play(LevelCommon.LoadMarathonMode);
        int every = GameSettings.CheckpointFrequency;
        // The start shows pieces -1 to 3: piece 0 is a multiple of the frequency but gets no checkpoint.
        Assert.Empty(Checkpoints(level));

        Glide(level, 60);
        // Runs until the ball is two pieces past the second checkpoint.
        List<int> seen = WatchCheckpoints(level, () => Field<int>(level, "currentBallIndex") >= 2 * every + 2);
        // Only one checkpoint is out at a time, each placed once: the first at every, then 2 ×
        // every.
        Assert.Equal(new[] { every, 2 * every }, seen);
        // The furthest checkpoint reached is saved.
        Assert.Equal(2 * every, ScoreManager.GetFurthestCheckpointForMarathon());

        // Going back past the checkpoint already reached does not put one there again.
        Glide(level, -60);
        // Goes back until the ball is three pieces before the first checkpoint.
        seen = WatchCheckpoints(level, () => Field<int>(level, "currentBallIndex") <= every - 3);
        Assert.Equal(new[] { 2 * every }, seen);
    }

    [Fact]
    public void AFiniteLevelHasNoCheckpointInItsLastTwoPieces()
    {
        foreach (int length in new[] { 12, 13 })
        {
            LevelBase level = Play(() =>
            {
                LevelCommon.LoadDailyChallenge();
                // The same daily level each time, with only its length changed.
                UnityEngine.Object.FindObjectOfType<ProceduralLevel>().InitProcedural(GameType.DailySetLevel, 5, length, 0, 0, 0);
            });
            Glide(level, 60);
            List<int> seen = WatchCheckpoints(level, () => level.didWinLevel);
            Assert.True(level.didWinLevel);
            // Piece 10 is one of the last two pieces of a 12-piece level, not of a 13-piece one.
            Assert.Equal(length == 12 ? new int[0] : new[] { GameSettings.CheckpointFrequency }, seen);
        }
    }

    [Fact]
    public void SetLevelPickupsBecomeCoinsOnlyOnAWinAndOnlyOnce()
    {
        LevelBase level = Play(() => LevelCommon.LoadSetLevel(0));
        string name = level.LevelName;
        bool[] Saved() => Enumerable.Range(0, 3).Select(i => ScoreManager.IsCollectedForSetLevel(name, i)).ToArray();

        // A run that takes the first two pickups and then dies on a wall.
        Ball ball = Glide(level, 30);
        // The first two pickups are taken within 2 s.
        Assert.True(RunUntil(() => ScoreManager.CurrentCoins == 2, 2f));
        // Sent straight up into a wall.
        ball.ballRigidBody.velocity = new Vector2(0, 30);
        Assert.True(RunUntil(() => level.didBallDie, 1f));
        // Runs on so whatever happens after a death has happened before the checks.
        UnityHost.Run(2f, 0.1f);
        // A death pays no coins, even for pickups taken.
        Assert.Equal(0, GameSettings.CoinsCollected);
        Assert.Equal(new[] { false, false, false }, Saved());

        // A run that takes all three and crosses the finish line.
        Replay(level);
        Glide(level, 30);
        Assert.True(RunUntil(() => level.didWinLevel, 3f));
        Assert.Equal(3, GameSettings.CoinsCollected);
        Assert.Equal(new[] { true, true, true }, Saved());
        Assert.True(ScoreManager.IsSetLevelComplete(name));
        // Once over the finish line a wall no longer kills.
        int deaths = level.GetDeaths();
        ball.ballRigidBody.velocity = new Vector2(0, 200);
        UnityHost.Run(2f, 0.1f);
        Assert.False(level.didBallDie);
        Assert.Equal(deaths, level.GetDeaths());

        // Winning again with the same pickups pays nothing more.
        Replay(level);
        Glide(level, 30);
        Assert.True(RunUntil(() => level.didWinLevel, 3f));
        // Pickups already saved for this level pay nothing again.
        Assert.Equal(3, GameSettings.CoinsCollected);
    }

    // ---- helpers ----

    static void BuildRunScene()
    {
        // A fresh save each time, so no progress carries over between tests.
        Prefs.Fresh();
        UnityHost.Reset();
        UnityHost.RegisterScene((int)Scenes.RunScene, Example.Scene.BuildRun);
        UnityHost.LoadScene((int)Scenes.RunScene);
        UnityHost.Run(1f, 0.1f);
    }

    /// <summary>The run scene built in this process, with the level that load sets up open on the game screen.</summary>
    static LevelBase Play(Action load)
    {
        BuildRunScene();
        load();
        UIScreenManager.SwitchScreen(UIMenus.Game);
        UnityHost.Run(2f, 0.1f);
        return (LevelBase)LevelCommon.CurrentLevel;
    }

    static void Replay(LevelBase level)
    {
        UIScreenManager.SwitchScreen(UIMenus.Game);
        UnityHost.Run(2f, 0.1f);
        // Going back to the game screen must clear both the win and the death.
        Assert.False(level.didWinLevel || level.didBallDie);
    }

    /// <summary>Starts the ball and sends it flying straight, gravity off, at the given speed.</summary>
    static Ball Glide(LevelBase level, float vx)
    {
        level.UnfreezeBallIfFirstInput();
        Ball ball = level.GetComponentInChildren<Ball>();
        // With gravity off the ball keeps a straight line at a steady speed.
        ball.ballRigidBody.gravityScale = 0;
        ball.ballRigidBody.velocity = new Vector2(vx, 0);
        return ball;
    }

    static bool RunUntil(Func<bool> done, float seconds)
    {
        // Steps of 1/60 s until the condition holds or time runs out; the condition is returned
        // for the caller to assert.
        for (float t = 0; t < seconds && !done(); t += 1f / 60f) UnityHost.Step();
        return done();
    }

    static IEnumerable<CheckPoint> Checkpoints(LevelBase level) =>
        level.GetComponentsInChildren<CheckPoint>().Where(c => c.gameObject.activeInHierarchy);

    /// <summary>Runs frames until done, listing each piece index a checkpoint is placed at.</summary>
    static List<int> WatchCheckpoints(LevelBase level, Func<bool> done)
    {
        var seen = new List<int>();
        // Capped at 600 frames, so a condition that is never met fails at the assert below instead
        // of looping.
        for (int frame = 0; frame < 600 && !done(); frame++)
        {
            UnityHost.Step();
            foreach (CheckPoint c in Checkpoints(level))
                if (seen.Count == 0 || seen[seen.Count - 1] != c.checkpointIndex) seen.Add(c.checkpointIndex);
        }
        Assert.True(done());
        return seen;
    }

    static T Field<T>(object target, string name)
    {
        // Walks up the base types, because GetField does not return private fields declared on a
        // base class.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    /// <summary>Draws a varying number of values from the shared generator, as other game code would.</summary>
    static void Scramble(System.Random noise)
    {
        // Next(1, 4) gives 1 to 3 draws, the upper bound being exclusive.
        for (int n = noise.Next(1, 4); n > 0; n--) UnityEngine.Random.Range(0, 100);
    }

    static int Bits(int flags)
    {
        int n = 0;
        // Each pass clears the lowest set bit; 0b1011 takes three passes.
        for (; flags != 0; flags &= flags - 1) n++;
        return n;
    }
}
