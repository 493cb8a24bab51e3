// The game's prefabs and assets, held by Assets: generic level pieces (corridors 12 units long between deadly
// walls), one set-level prefab for each name the level sheets use, the mode levels, balls, particles, lines,
// pickups, checkpoints and the finish line. Art and audio are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Example.Builder;

namespace Example
{
    public static class Content
    {
        /// <summary>
        /// PieceLength is the default corridor length and the x of every generic piece's end point.
        /// HalfHeight puts the walls at y = +5 and -5, so the open gap is 10 units, the same 2 *
        /// HalfHeight height given to the checkpoint, the finish line and the smash gate.
        /// </summary>
        public const float PieceLength = 12f, HalfHeight = 5f;
        /// <summary>
        /// Looks up the layer index by its name on each call; every name used below goes through
        /// here.
        /// </summary>
        static int Layer(string name) => LayerMask.NameToLayer(name);

        /// <summary>
        /// The order of steps matters. The materials come first because the theme object and both
        /// arenas reuse the same instances, and assets.levelPieces must be filled before any
        /// SetLevel call, since every set-level piece takes assets.levelPieces[0].
        /// </summary>
        public static void Build(Assets assets, Transform prefabs, Transform uiPrefabs)
        {
            assets.wallMaterial = Material("Wall", Color.black);
            assets.bouncyWallMaterial = Material("BouncyWall", Color.blue);
            assets.maskShader = Material("Mask", Color.white);
            assets.smashyWallMaterialClean = Material("SmashyClean", Color.red);
            assets.smashyWallMaterialCracked = Material("SmashyCracked", Color.red);
            assets.smashyWallMaterialVCracked = Material("SmashyVCracked", Color.red);

            // Only the start piece gets the tutorial subtree. The end piece is half length, so it
            // is 6 units long with bounds x 0..6.
            assets.startPiecePrefab = Piece("StartPiece", prefabs, 0, tutorial: true);
            assets.endPiecePrefab = Piece("EndPiece", prefabs, 0, length: PieceLength / 2);
            // The third argument is difficultyFrom: the plain corridor from 0, the rotating-saw
            // piece from 30 and the smash-gate piece from 60.
            assets.levelPieces = new[] { Piece("Corridor", prefabs, 0), Piece("Spinner", prefabs, 30, obstacle: true), Piece("SmashGate", prefabs, 60, smashy: true) };
            assets.checkpointPrefab = Trigger<CheckPoint>("Checkpoint", prefabs, "Checkpoint", new Vector2(0.5f, 2 * HalfHeight));
            assets.finishlinePrefab = Trigger<Finishline>("Finishline", prefabs, "Finishline", new Vector2(1f, 2 * HalfHeight));
            // The checker renderer is made as a child of the finish-line prefab and then handed to
            // that prefab's "checkers" field, so it travels with every copy.
            Renderer checkers = Add<MeshRenderer>("Checkers", assets.finishlinePrefab.transform);
            checkers.sharedMaterial = Material("Checkers", Color.white);
            Set(assets.finishlinePrefab, "checkers", checkers);
            assets.playerLinePrefab = PlayerLine(prefabs);
            assets.deathPoint = Obj("DeathPoint", prefabs).transform;
            assets.coinPickup = Pickup("Coin", prefabs);
            assets.coinPickup_Collected = Pickup("CoinCollected", prefabs);

            assets.bounceParticlePrefab = Add<ParticleSystem>("BounceParticles", prefabs);
            assets.lineBounceParticles = Add<ParticleSystem>("LineBounceParticles", prefabs);
            assets.ballDeathParticles = Add<ParticleSystem>("BallDeathParticles", prefabs);
            assets.ballDeathBlastParticles = Add<ParticleSystem>("BallDeathBlastParticles", prefabs);
            assets.wallSmashParticles = Add<ParticleSystem>("WallSmashParticles", prefabs);
            assets.spawnInParticles = Add<ParticleSystem>("SpawnInParticles", prefabs);
            assets.winLevelParticles = Add<ParticleSystem>("WinLevelParticles", prefabs);
            assets.pickupParticles = Add<ParticleSystem>("PickupParticles", prefabs);
            // The birth sub-emitter is parented under the pickup particles, so it belongs to that
            // prefab and not to the prefabs root.
            assets.pickupParticles.subEmitters.birth0 = Add<ParticleSystem>("Birth", assets.pickupParticles.transform);
            assets.bouncyWallParticles = Add<ParticleSystem>("BouncyWallParticles", prefabs);

            // The theme object is given the very material instances already stored on assets, so a
            // change to one of them shows in both places. Only ObstacleInner is made here for the
            // theme alone.
            LevelThemedElement theme = Obj("LevelTheme", prefabs).AddComponent<LevelThemedElement>();
            Set(theme, "obstacleInnerMaterial", Material("ObstacleInner", Color.white));
            Set(theme, "bouncyWallMaterial", assets.bouncyWallMaterial);
            Set(theme, "smashyWallMaterialClean", assets.smashyWallMaterialClean);
            Set(theme, "smashyWallMaterialCracked", assets.smashyWallMaterialCracked);
            Set(theme, "smashyWallMaterialVCracked", assets.smashyWallMaterialVCracked);
            Set(theme, "wallMaterial", assets.wallMaterial);
            assets.levelThemeObject = theme;

            // Names come from SetLevels first, then MinimumBounceLevels. Distinct drops repeats,
            // so a prefab name used by both sheets is built once, at the position of its first
            // appearance.
            var names = Data.SetLevels.ToArray().Select(l => l.prefabName).Concat(Data.MinimumBounceLevels.ToArray().Select(l => l.prefabName)).Distinct();
            // The piece count alternates by position in the distinct list: 1 + i % 2 gives 1 piece
            // for i = 0, 2 for i = 1, 1 for i = 2, and so on.
            Set(assets, "setLevelPrefabs", names.Select((n, i) => SetLevel(n, prefabs, assets, 1 + i % 2)).ToArray());
            // Community rows are not de-duplicated; each row gets its own 3-piece prefab, in sheet
            // order.
            Set(assets, "communityLevelPrefabs", Data.CommunityLevels.ToArray().Select(l => SetLevel(l.prefabName, prefabs, assets, 3)).ToArray());
            assets.proceduralLevelPrefab = Obj("ProceduralLevel", prefabs).AddComponent<ProceduralLevel>();
            assets.marathonPiecesData = new MarathonModePieces { name = "MarathonPieces" };
            // Marathon data starts with an empty piece array rather than a null one.
            Set(assets.marathonPiecesData, "levelPieces", new LevelPiece[0]);
            assets.survivalLevelPrefab = Survival(prefabs);
            // Each saw moves along a straight path: the horizontal one from x = -9 to 9 at y = 0,
            // the vertical one from y = -6 to 6 at x = 0.
            assets.survivalObstacles = new[] { SurvivalObstacle("SawHorizontal", prefabs, new Vector2(-9, 0), new Vector2(9, 0)),
                                               SurvivalObstacle("SawVertical", prefabs, new Vector2(0, -6), new Vector2(0, 6)) };
            assets.switchingLevelPrefab = Arena<SwitchingLevel, SwitchingWall>("SwitchingLevel", prefabs, assets);
            assets.colorMatchLevelPrefab = Arena<ColorMatchLevel, ColorWall>("ColorMatchLevel", prefabs, assets);

            // Both arrays are built from Data.Characters in the same order, so index i in
            // playerBalls and uiBalls refers to the same character.
            assets.playerBalls = Data.Characters.ToArray().Select(c => Ball(c.prefabName, prefabs)).ToArray();
            assets.uiBalls = Data.Characters.ToArray().Select(c => (RectTransform)Ui(c.prefabName, uiPrefabs, typeof(Animator)).transform).ToArray();
            assets.musicTrack = new AudioClip { name = "Music" };
            // One empty clip for each Data.Audio row, named by its soundName, so sfx[i] lines up
            // with Data.Audio[i].
            assets.sfx = Enumerable.Range(0, Data.Audio.Length).Select(i => new AudioClip { name = Data.Audio[i].soundName }).ToArray();
        }

        /// <summary>
        /// The points are stored as Line.Point entries. A layer name also puts the object on that
        /// layer and adds an EdgeCollider2D over the same points. A null layer, as used for
        /// survival-obstacle paths, gives a path with no collider.
        /// </summary>
        static Line Line(string name, Transform parent, string layer, params Vector2[] points)
        {
            GameObject go = Obj(name, parent, typeof(Line));
            Line line = go.GetComponent<Line>();
            Set(line, "points", points.Select(p => new Line.Point { point = p }).ToList());
            if (layer != null)
            {
                go.layer = Layer(layer);
                go.AddComponent<EdgeCollider2D>().points = points;
            }
            return line;
        }

        /// <summary>A corridor from (0,0) to (length,0), deadly walls above and below.</summary>
        static LevelPiece Piece(string name, Transform parent, int difficultyFrom, bool tutorial = false, bool obstacle = false, bool smashy = false, float length = PieceLength)
        {
            // The children are created in a fixed order: Points, Walls, Pickups, Obstacles,
            // InnerBG. The GetChild calls below depend on the order inside Points and Pickups.
            GameObject go = Obj(name, parent);
            Transform points = Obj("Points", go.transform).transform;
            Obj("StartPoint", points).transform.localPosition = Vector3.zero;
            Obj("EndPoint", points).transform.localPosition = new Vector3(length, 0);
            Transform walls = Obj("Walls", go.transform).transform;
            Line(name + "Top", walls, "Wall", new Vector2(0, HalfHeight), new Vector2(length, HalfHeight));
            Line(name + "Bottom", walls, "Wall", new Vector2(0, -HalfHeight), new Vector2(length, -HalfHeight));
            Transform pickups = Obj("Pickups", go.transform).transform;
            Obj("Pickup0", pickups).transform.localPosition = new Vector3(4, 2);
            Obj("Pickup1", pickups).transform.localPosition = new Vector3(8, -2);
            Transform obstacles = Obj("Obstacles", go.transform).transform;
            GameObject inner = Obj("InnerBG", go.transform, typeof(MeshRenderer), typeof(MeshFilter));

            LevelPiece piece = go.AddComponent<LevelPiece>();
            // GetChild(0) is StartPoint at the origin and GetChild(1) is EndPoint at (length, 0),
            // because they were created in that order just above.
            Set(piece, "piecePoints", new[] { points.GetChild(0), points.GetChild(1) });
            Set(piece, "pickups", new[] { pickups.GetChild(0), pickups.GetChild(1) });
            Set(piece, "innerBG", inner);
            // The bounds reach one unit past each wall. At the default length this gives (0, -6,
            // 12, 6); for the end piece it gives (0, -6, 6, 6).
            Set(piece, "pieceBounds", new Vector4(0, -HalfHeight - 1, length, HalfHeight + 1));
            piece.difficultyFrom = difficultyFrom;
            // obstacles is always assigned. Pieces without a saw get an empty array.
            var obstacleList = new List<Obstacle>();
            if (obstacle)
            {
                GameObject saw = Obj("Saw", obstacles, typeof(Obstacle));
                // The saw sits at mid-piece (x = 6 at the default length). Its child shape is a 3
                // by 0.5 box on the Wall layer, and the saw is set to rotate.
                saw.transform.localPosition = new Vector3(length / 2, 0);
                GameObject shape = Obj("Shape", saw.transform, typeof(BoxCollider2D));
                shape.layer = Layer("Wall");
                shape.transform.localScale = new Vector3(3, 0.5f, 1);
                Set(saw.GetComponent<Obstacle>(), "motion", ObstacleMotion.Rotate);
                Set(saw.GetComponent<Obstacle>(), "shape", shape.transform);
                obstacleList.Add(saw.GetComponent<Obstacle>());
            }
            Set(piece, "obstacles", obstacleList.ToArray());
            if (smashy)
            {
                // The gate is a 0.5-wide, 10-tall box across the middle of the corridor, on the
                // SmashyWall layer. It is not added to the obstacle list.
                GameObject gate = Obj("Gate", go.transform, typeof(BoxCollider2D), typeof(MeshRenderer), typeof(SmashableWall));
                gate.layer = Layer("SmashyWall");
                gate.transform.localPosition = new Vector3(length / 2, 0);
                gate.transform.localScale = new Vector3(0.5f, 2 * HalfHeight, 1);
            }
            if (tutorial) Tutorial(go.transform);
            return piece;
        }

        static void Tutorial(Transform parent)
        {
            GameObject go = Obj("Tutorial", parent);
            Set(go.AddComponent<Tutorial>(), "finger", Obj("Finger", go.transform, typeof(SpriteRenderer)).transform);
            GameObject line = Obj("TutorialLine", go.transform, typeof(MeshRenderer));
            line.GetComponent<MeshRenderer>().sharedMaterial = Material("TutorialLine", Color.white);
            Tutorial tutorial = go.GetComponent<Tutorial>();
            Set(tutorial, "line", line.transform);
            Set(tutorial, "pointStart", Obj("PointStart", go.transform).transform);
            Set(tutorial, "pointA", Obj("PointA", go.transform).transform);
            Set(tutorial, "pointB", Obj("PointB", go.transform).transform);
        }

        static T Trigger<T>(string name, Transform parent, string layer, Vector2 size) where T : Component
        {
            // The collider is made a trigger of the given size on the given layer, and the
            // component T is added last and returned.
            GameObject go = Obj(name, parent, typeof(BoxCollider2D));
            go.layer = Layer(layer);
            go.GetComponent<BoxCollider2D>().isTrigger = true;
            go.GetComponent<BoxCollider2D>().size = size;
            return go.AddComponent<T>();
        }

        static Pickup Pickup(string name, Transform parent)
        {
            // The same builder makes both the coin and the collected-coin prefabs: a trigger
            // circle on the Pickup layer with a spinning sprite child.
            GameObject go = Obj(name, parent, typeof(CircleCollider2D), typeof(Pickup));
            go.layer = Layer("Pickup");
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            Obj("Sprite", go.transform, typeof(SpriteRenderer), typeof(CoinSpin));
            return go.GetComponent<Pickup>();
        }

        static PlayerLineDrawer PlayerLine(Transform parent)
        {
            GameObject go = Obj("PlayerLine", parent);
            PlayerLineDrawer drawer = go.AddComponent<PlayerLineDrawer>();
            // The drawer's fields are named "playerLine" plus the loop index. The bounds 1..2 must
            // therefore match the two fields playerLine1 and playerLine2.
            for (int i = 1; i <= 2; i++)
            {
                PlayerLine line = Add<PlayerLine>("Line" + i, go.transform);
                GameObject container = Obj("Container", line.transform);
                Set(line, "lineContainer", container);
                Set(line, "startAnchor", Obj("StartAnchor", container.transform).transform);
                Set(line, "endAnchor", Obj("EndAnchor", container.transform).transform);
                // The band child carries the collider on the PlayerLine layer.
                GameObject band = Obj("Band", container.transform, typeof(BoxCollider2D), typeof(MeshRenderer));
                band.layer = Layer("PlayerLine");
                band.GetComponent<MeshRenderer>().sharedMaterial = Material("Band", Color.white);
                Set(line, "line", band.transform);
                Set(drawer, "playerLine" + i, line);
            }
            return drawer;
        }

        static SetLevel SetLevel(string name, Transform parent, Assets assets, int pieces)
        {
            SetLevel level = Obj(name, parent).AddComponent<SetLevel>();
            // Every piece of a set level is the plain corridor prefab, whatever the level's name.
            Set(level, "levelPieces", Enumerable.Range(0, pieces).Select(i => new LevelSetPiece { piecePrefab = assets.levelPieces[0] }).ToArray());
            // The pickup piece indexes are -1, 0 and pieces, the last being one past the final
            // piece index. For example, pieces = 2 gives -1, 0 and 2.
            Set(level, "setLevelPickupPoints", new[]
            {
                new SetLevelPickups { pieceIndex = -1, localPos = new Vector2(4, 0) },
                new SetLevelPickups { pieceIndex = 0, localPos = new Vector2(6, 1) },
                new SetLevelPickups { pieceIndex = pieces, localPos = new Vector2(3, 0) },
            });
            return level;
        }

        static Ball Ball(string name, Transform parent)
        {
            GameObject go = Obj(name, parent, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator));
            GameObject body = Obj("Body", go.transform, typeof(SpriteRenderer));
            // The body sprite is themed with the g_player colour.
            body.AddComponent<SpriteRendererThemedElement>().element = DTheme.ThemeElement.g_player;
            Ball ball = go.AddComponent<Ball>();
            Set(ball, "body", body);
            // The trail is created under the prefabs root, not under the ball, and is stored as a
            // prefab reference.
            Set(ball, "trailRendererPrefab", Add<TrailRenderer>("Trail", parent));
            return ball;
        }

        static SurvivalLevel Survival(Transform parent)
        {
            SurvivalLevel level = Obj("SurvivalLevel", parent).AddComponent<SurvivalLevel>();
            Set(level, "deathPointsContainer", Obj("DeathPoints", level.transform).transform);
            Set(level, "obstaclesContainer", Obj("Obstacles", level.transform).transform);
            var walls = new List<SurvivalWall>();
            // Each tuple is name, startPos, squeezePos and scale. Top and bottom are 30 by 1 and
            // go from y = ±8 to ±4; left and right are 1 by 18 and go from x = ±14 to ±8. Only the
            // scale is set on the transform here.
            foreach (var (name, start, squeeze, scale) in new[] {
                ("Top", new Vector2(0, 8), new Vector2(0, 4), new Vector2(30, 1)), ("Bottom", new Vector2(0, -8), new Vector2(0, -4), new Vector2(30, 1)),
                ("Left", new Vector2(-14, 0), new Vector2(-8, 0), new Vector2(1, 18)), ("Right", new Vector2(14, 0), new Vector2(8, 0), new Vector2(1, 18)) })
            {
                GameObject wall = Obj(name, level.transform, typeof(BoxCollider2D), typeof(SurvivalWall));
                wall.layer = Layer("Wall");
                wall.transform.localScale = new Vector3(scale.x, scale.y, 1);
                Set(wall.GetComponent<SurvivalWall>(), "startPos", start);
                Set(wall.GetComponent<SurvivalWall>(), "squeezePos", squeeze);
                walls.Add(wall.GetComponent<SurvivalWall>());
            }
            Set(level, "walls", walls.ToArray());
            return level;
        }

        static SurvivalObstacle SurvivalObstacle(string name, Transform parent, Vector2 from, Vector2 to)
        {
            GameObject go = Obj(name, parent, typeof(SurvivalObstacle));
            GameObject shape = Obj("Shape", go.transform, typeof(BoxCollider2D));
            shape.layer = Layer("Wall");
            // The path is given a null layer, so it has no collider; the MeshRenderer is added to
            // it separately.
            Line path = Line("Path", go.transform, null, from, to);
            path.gameObject.AddComponent<MeshRenderer>();
            SurvivalObstacle obstacle = go.GetComponent<SurvivalObstacle>();
            Set(obstacle, "motion", ObstacleMotion.Move);
            Set(obstacle, "shape", shape.transform);
            Set(obstacle, "path", path);
            return obstacle;
        }

        /// <summary>A square arena of 16 wall pieces, 4 a side, that the level switches between safe and deadly.</summary>
        static L Arena<L, W>(string name, Transform parent, Assets assets) where L : SwitchingLevel where W : SwitchingWall
        {
            L level = Obj(name, parent).AddComponent<L>();
            Transform walls = Obj("Walls", level.transform).transform;
            // A single bounciness-1 material is shared by all 16 colliders.
            var bounce = new PhysicsMaterial2D { name = "Bounce", bounciness = 1f };
            for (int side = 0; side < 4; side++)
                for (int i = 0; i < 4; i++)
                {
                    GameObject wall = Obj("Wall" + (side * 4 + i), walls, typeof(BoxCollider2D), typeof(MeshRenderer));
                    wall.layer = Layer("Wall");
                    wall.GetComponent<MeshRenderer>().sharedMaterial = assets.wallMaterial;
                    wall.GetComponent<BoxCollider2D>().sharedMaterial = bounce;
                    // along = -6 + 4i gives -6, -2, 2 and 6: the centres of four 4-unit segments
                    // covering -8..8.
                    float along = -6 + 4 * i;
                    // Each side runs clockwise. Top starts at (-6, 8), right at (8, 6), bottom at
                    // (6, -8) and left at (-8, -6).
                    Vector2[] positions = { new Vector2(along, 8), new Vector2(8, -along), new Vector2(-along, -8), new Vector2(-8, along) };
                    wall.transform.localPosition = positions[side];
                    // Even sides (top, bottom) are horizontal 4 by 0.5 bars, and odd sides are
                    // vertical 0.5 by 4 bars.
                    wall.transform.localScale = side % 2 == 0 ? new Vector3(4, 0.5f, 1) : new Vector3(0.5f, 4, 1);
                    W w = wall.AddComponent<W>();
                    w.wallIndex = side;
                    w.indexWithinWall = i;
                    // totalIndex runs 0..15 and matches the number in the object's "Wall" name.
                    w.totalIndex = side * 4 + i;
                }
            Set(level, "wallsContainer", walls);
            Set(level, "deathPointsContainer", Obj("DeathPoints", level.transform).transform);
            Transform pickups = Obj("Pickups", level.transform).transform;
            // Even i gives x = -4 and i < 2 gives y = -4, so the spawns sit at (-4,-4), (4,-4),
            // (-4,4) and (4,4).
            for (int i = 0; i < 4; i++) Obj("Spawn" + i, pickups, typeof(Pickup)).transform.localPosition = new Vector3(i % 2 == 0 ? -4 : 4, i < 2 ? -4 : 4);
            Set(level, "pickupContainer", pickups);
            level.cornerWalls = Enumerable.Range(0, 4).Select(i => Add<MeshRenderer>("Corner" + i, level.transform)).ToArray();
            // The pickup timing range is 5 to 10.
            level.minPickupTime = 5f;
            level.maxPickupTime = 10f;
            return level;
        }
    }
}
