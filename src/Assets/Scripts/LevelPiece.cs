/*
 * Represents one track segment: it builds a filled background mesh from its wall lines, reports
 * start and end points that swap when the piece is mirrored horizontally, and turns bit flags into
 * spawned coins and enabled obstacles. Awake calls GenerateInnerBG, which first runs Init to find
 * or create the named children (InnerBG, Points or StartPoint/EndPoint, Pickups, Obstacles), then
 * reuses a saved mesh or triangulates a new one. Callers set the flip state, LivePieceIndex and
 * the pickup and obstacle flags, where bit i of a flag maps to child i. GetCameraPos and
 * IsBallWithin then answer position queries.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPiece : MonoBehaviour
{
    /// <summary>
    /// Coin anchor transforms, filled from the children of a "Pickups" child in Init when not
    /// serialized; index i matches bit i of the flags given to SetPickupsActive.
    /// </summary>
    [HideInInspector, SerializeField, Header("Objects")]
    private Transform[] pickups;
    /// <summary>
    /// Spawned coins indexed like pickups; allocated on the first SetPickupsActive call, with null
    /// left at every slot that was skipped or already collected.
    /// </summary>
    private Pickup[] livePickups;

    /// <summary>
    /// Obstacle components under the "Obstacles" child, found in Init when null; bit i of
    /// SetObstaclesActive's flag toggles obstacles[i].
    /// </summary>
    [HideInInspector, SerializeField]
    private Obstacle[] obstacles;

    /// <summary>
    /// Ordered path points for the start, the end and camera interpolation; the first and last are
    /// the piece's ends in unflipped order.
    /// </summary>
    [SerializeField]
    private Transform[] piecePoints;

    [SerializeField]
    private GameObject innerBG;
    private MeshFilter innerBGMf;
    /// <summary>
    /// When set, GenerateInnerBG assigns this mesh directly instead of triangulating the walls.
    /// </summary>
    [HideInInspector, SerializeField]
    public Mesh savedMesh;

    public int PickupsCount
    {
        get { return pickups == null ? 0 : pickups.Length; }
    }
    public int ObstaclesCount
    {
        get { return obstacles == null ? 0 : obstacles.Length; }
    }

    /// <summary>
    /// A horizontal flip reverses the path, so StartPoint and EndPoint swap ends: with three
    /// points, StartPoint is piecePoints[2] and EndPoint is piecePoints[0].
    /// </summary>
    public Vector3 StartPoint
    {
        get { return isHorizontalFlipped ? piecePoints[piecePoints.Length - 1].transform.position : piecePoints[0].transform.position; }
    }

    public Vector3 EndPoint
    {
        get { return isHorizontalFlipped ? piecePoints[0].transform.position : piecePoints[piecePoints.Length - 1].transform.position; }
    }

    private bool isHorizontalFlipped = false;
    public bool IsHorizontalFlipped
    {
        get { return isHorizontalFlipped; }
    }
    private bool isVerticalFlipped = false;
    public bool IsVerticalFlipped
    {
        get { return isVerticalFlipped; }
    }
    /// <summary>
    /// Stamped onto each spawned coin as PieceIndex, so a collected coin can be traced back to this
    /// piece.
    /// </summary>
    public int LivePieceIndex { get; set; }

    /// <summary>
    /// Local-space rectangle packed as (minX, minY, maxX, maxY) and read by IsBallWithin; the min
    /// edges are inclusive and the max edges exclusive.
    /// </summary>
    [HideInInspector, SerializeField]
    private Vector4 pieceBounds;

    /// <summary>
    /// The procedural generator accepts this piece only when its difficultyFrom is at or below the
    /// requested difficulty.
    /// </summary>
    [Header("Generation")]
    [Range(0, 100)]
    public int difficultyFrom = 0;

    [Header("Level Info")]
    public bool canFlipHorizontal = true;
    public bool canFlipVertical = true;
    /// <summary>
    /// Difficulty at which obstacles begin, plus the extra difficulty needed for each further
    /// obstacle; both are read by GeneratePieceObstacleFlags.
    /// </summary>
    [Range(0, 100)]
    public int obstaclesStartAt = 5;
    [Range(0, 100)]
    public int nextObstacleStep = 10;

    private void Awake()
    {
        GenerateInnerBG();
    }

    /// <summary>
    /// Fills only references that are still null, looking up children by name, so repeated calls do
    /// no extra work. A missing InnerBG child is created with a renderer and a filter, one unit
    /// forward in local z.
    /// </summary>
    private void Init()
    {
        if (innerBG == null)
        {
            Transform trans = transform.FindChild("InnerBG");
            if (trans != null)
            {
                innerBG = trans.gameObject;
            }
            else
            {
                innerBG = new GameObject("InnerBG", typeof(MeshRenderer), typeof(MeshFilter));
                innerBG.transform.SetParent(transform);
                innerBG.transform.localPosition = Vector3.forward;
            }
        }


        if (innerBGMf == null)
        {
            innerBGMf = innerBG.GetComponent<MeshFilter>();
        }

        // With no Points child, the path falls back to the two named children StartPoint and
        // EndPoint, giving a single straight segment.
        if (piecePoints == null)
        {
            Transform points = transform.FindChild("Points");
            if (points == null)
            {
                piecePoints = new Transform[2];
                piecePoints[0] = transform.FindChild("StartPoint");
                piecePoints[1] = transform.FindChild("EndPoint");
            }
            else
            {
                piecePoints = new Transform[points.childCount];
                for (int i = 0; i < piecePoints.Length; i++)
                {
                    piecePoints[i] = points.GetChild(i);
                }
            }
        }
        if (pickups == null)
        {
            Transform thePickups = transform.FindChild("Pickups");
            {
                pickups = new Transform[thePickups.childCount];
                for (int i = 0; i < pickups.Length; i++)
                {
                    pickups[i] = thePickups.GetChild(i);
                }
            }
        }
        if (obstacles == null)
        {
            obstacles = transform.FindChild("Obstacles").GetComponentsInChildren<Obstacle>();
        }
    }

    /// <summary>
    /// A flip request is dropped when the piece disallows that axis. The result is applied as a
    /// negative local scale, which also mirrors child positions such as the path points and coin
    /// anchors.
    /// </summary>
    public void SetFlippedState(bool horizontal, bool vertical)
    {
        isHorizontalFlipped = canFlipHorizontal ? horizontal : false;
        isVerticalFlipped = canFlipVertical ? vertical : false;
        transform.localScale = new Vector3(isHorizontalFlipped ? -1f : 1f, isVerticalFlipped ? -1f : 1f, 1f);
    }

    /// <summary>
    /// Spawns a coin at each anchor whose bit is set in activeFlag and clear in collectedFlag.
    /// Collected coins still count toward GameSettings.MaxCoinsPerPiece, and once the count passes
    /// the cap the method stops: with a cap of 2 and activeFlag 0b111, indices 0 and 1 are handled
    /// and index 2 is skipped.
    /// </summary>
    public void SetPickupsActive(int activeFlag, int collectedFlag)
    {
        if (pickups == null || pickups.Length == 0)
        {
            return;
        }
        if (livePickups == null)
        {
            livePickups = new Pickup[pickups.Length];
        }
        int pickupsCount = 0;
        for (int i = 0; i < pickups.Length; i++)
        {
            if (pickups[i] != null && (activeFlag & (1 << i)) != 0)
            {
                pickupsCount++;
                if (pickupsCount > GameSettings.MaxCoinsPerPiece)
                {
                    return;
                }
                if ((collectedFlag & (1 << i)) != 0)
                {
                    continue;
                }
                // Parenting to the anchor with a zero local position places the coin on it;
                // PieceIndex and PickupIndex identify the coin when the level is told it was
                // collected.
                livePickups[i] = Instantiate(MonoSingleton<Assets>.Instance.coinPickup);
                livePickups[i].transform.SetParent(pickups[i]);
                livePickups[i].transform.localPosition = Vector3.zero;
                livePickups[i].transform.localScale = Vector3.one;
                livePickups[i].PieceIndex = LivePieceIndex;
                livePickups[i].PickupIndex = i;
            }
        }
    }

    /// <summary>
    /// Every obstacle is set explicitly, so a clear bit turns an obstacle off just as a set bit
    /// turns it on.
    /// </summary>
    public void SetObstaclesActive(int activeFlag)
    {
        if (obstacles == null || obstacles.Length == 0)
        {
            return;
        }
        for (int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i].gameObject.SetActive((activeFlag & (1 << i)) != 0);
        }
    }

    public void GetCameraPos(ref Vector3 camPos, float ballPos)
    {
        if (piecePoints.Length == 2)
        {
            LerpPiecePoints(ref camPos, StartPoint, EndPoint, ballPos);
        }
        else if (isHorizontalFlipped)
        {
            // Flipped paths have their smaller x at the high indices, so the search walks down
            // from the second-last point and interpolates from point i+1 toward point i.
            for (int i = piecePoints.Length - 2; i >= 0; i--)
            {
                if (piecePoints[i].position.x >= ballPos)
                {
                    LerpPiecePoints(ref camPos, piecePoints[i + 1].position, piecePoints[i].position, ballPos);
                    return;
                }
            }
        }
        else
        {
            // Finds the first point at or past the ball's x and interpolates across the segment
            // that ends there.
            for (int i = 1; i < piecePoints.Length; i++)
            {
                if (piecePoints[i].position.x >= ballPos)
                {
                    LerpPiecePoints(ref camPos, piecePoints[i - 1].position, piecePoints[i].position, ballPos);
                    return;
                }
            }
        }
        camPos = EndPoint;
    }

    /// <summary>
    /// Interpolates by x with t = (ballPos - p1.x) / (p2.x - p1.x); for example, p1 (0,0), p2
    /// (10,4) and ballPos 5 give t 0.5, x 5 and y 2. The x expression reduces to ballPos and is not
    /// clamped, while Mathf.Lerp clamps t to 0..1 for y.
    /// </summary>
    private void LerpPiecePoints(ref Vector3 camPos, Vector3 p1, Vector3 p2, float ballPos)
    {
        camPos.x = p1.x + (p2.x - p1.x) * ((ballPos - p1.x) / (p2.x - p1.x));
        camPos.y = Mathf.Lerp(p1.y, p2.y, (ballPos - p1.x) / (p2.x - p1.x));
    }

    /// <summary>
    /// Converts to the piece's local space, so the piece's placement and flips don't affect the
    /// check against pieceBounds.
    /// </summary>
    public bool IsBallWithin(Vector3 position)
    {
        position = transform.InverseTransformPoint(position);

        return position.x >= pieceBounds.x &&
            position.x < pieceBounds.z &&
            position.y >= pieceBounds.y &&
            position.y < pieceBounds.w;
    }

    #region INNER BG
    /// <summary>
    /// Runs Init first so that innerBG and innerBGMf exist; a non-null savedMesh is assigned as is
    /// and skips triangulation.
    /// </summary>
    public void GenerateInnerBG()
    {
        Init();
        if (savedMesh != null)
        {
            innerBGMf.sharedMesh = savedMesh;
            return;
        }

        CalculateBGMesh();
    }

    #region INNER BG
    /// <summary>
    /// Builds one outline from the Line components under "Walls": the first half of the children,
    /// rounded up, add their points in order, and the rest add theirs in reverse. With 3 walls,
    /// walls 0 and 1 run forward and wall 2 backward. Children without a Line are skipped but still
    /// count toward the split.
    /// </summary>
    private void CalculateBGMesh()
    {
        // Get all the line lines
        List<Vector3> points = new List<Vector3>();

        Transform walls = transform.FindChild("Walls");

        for (int i = 0; i < walls.childCount; i++)
        {
            Transform wall = walls.GetChild(i);
            Line line = wall.GetComponent<Line>();
            if (line == null)
            {
                continue;
            }
            if (i < Mathf.CeilToInt(walls.childCount / 2f))
            {
                for (int j = 0; j < line.PointsCount; j++)
                {
                    points.Add(line.GetPoint(j).point);
                }
            }
            else
            {
                for (int j = line.PointsCount - 1; j >= 0; j--)
                {
                    points.Add(line.GetPoint(j).point);
                }
            }
        }

        // triangulate the points
        int[] tris = Triangulator.Triangulate(points.ToArray());

        // generate the mesh uvs
        Vector2[] uvs = new Vector2[points.Count];
        for (int i = 0; i < points.Count; i++)
        {
            // UVs come from each point's x and y at 0.05 per unit, shifted by -0.5; for example,
            // point (10, 20) maps to (0, 0.5).
            uvs[i] = points[i] * 0.05f;
            uvs[i].x -= 0.5f;
            uvs[i].y -= 0.5f;
        }

        // Create the Mesh

        // Check if the mesh has already been assigned, and if not create a new one.
        Mesh mesh = innerBG.GetComponent<MeshFilter>().sharedMesh;
        // An existing shared mesh is cleared and refilled rather than replaced. Clear comes before
        // the new vertices so that the old triangles can't index past the new vertex count.
        if (mesh == null)
        {
            mesh = new Mesh();
            innerBGMf.sharedMesh = mesh;
        }
        else
        {
            mesh.Clear();
        }

        // Assigning all the calculated stuff to the mesh
        mesh.vertices = points.ToArray();
        mesh.triangles = tris;
        mesh.uv = uvs;

        // A material is assigned only when none is set, which keeps any material already
        // configured on the InnerBG object.
        if (innerBG.GetComponent<MeshRenderer>().sharedMaterial == null)
        {
            innerBG.GetComponent<MeshRenderer>().sharedMaterial = MonoSingleton<Assets>.Instance.maskShader;
        }
    }
    #endregion
    #endregion
}
