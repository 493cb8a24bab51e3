/*
 * One drawn bounce line: two end anchors plus a stretched line mesh with a collider. DrawLine
 * places the pieces. Bounced and Disappear start mutually exclusive animations that first disable
 * the collider. Update advances a timer normalised by the curve's duration, and at 1 the whole
 * line is deactivated. SetActive(true) clears the animation flags and restores the anchor scale
 * captured in Awake.
 */
using UnityEngine;

public class PlayerLine : MonoBehaviour
{
    [SerializeField] GameObject lineContainer;
    [SerializeField] Transform startAnchor;
    [SerializeField] Transform endAnchor;
    [SerializeField] Transform line;
    Collider2D lineCollider;

    bool animating;
    float animTimer;
    bool disappearAnim;
    Vector3 endAnchorPoint;
    float endsScale;
    bool bouncedAnim;
    MeshRenderer lineRenderer;
    Vector3 lineScale;

    public bool IsActive { get { return lineContainer.activeSelf; } }

    public float length { get { return Vector3.Distance(startAnchor.position, endAnchor.position); } }

    private void Awake()
    {
        lineCollider = line.GetComponent<Collider2D>();
        // Captured once, before any animation can shrink the anchors, so reactivation can restore
        // the original size.
        endsScale = endAnchor.localScale.x;
        lineRenderer = line.GetComponent<MeshRenderer>();
    }

    public void SetActive(bool active)
    {
        lineContainer.SetActive(active);
        if (active)
        {
            animating = false;
            disappearAnim = false;
            bouncedAnim = false;

            startAnchor.localScale = endAnchor.localScale = Vector3.one * endsScale;

            lineCollider.enabled = true;
            // Setting sharedMaterial colour tints every renderer that uses this material, not just
            // this line.
            lineRenderer.sharedMaterial.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_band);
        }
    }

    public void DrawLine(Vector3 touchPos, Vector3 currentPos, float lineMag, float thickness)
    {
        // Anchors are placed at z = -2. The line mesh is then built at z = -1 because the z values
        // are changed before the midpoint is computed.
        currentPos.z = touchPos.z = -2f;
        startAnchor.position = touchPos;

        endAnchor.position = currentPos;
        currentPos.z = touchPos.z = -1f;

        line.position = touchPos + (currentPos - touchPos) * 0.5f;
        // The angle of the touch-to-current vector from Atan2, in degrees around Z.
        line.eulerAngles = Vector3.forward * (Mathf.Atan2(currentPos.y - touchPos.y, currentPos.x - touchPos.x) * Mathf.Rad2Deg);
        line.localScale = new Vector3(lineMag, thickness, 1);
    }

    public void Bounced()
    {        
        // Only one animation runs at a time; a second request during either animation is ignored.
        if (bouncedAnim || disappearAnim) return;
        animating = true;
        bouncedAnim = true;
        lineCollider.enabled = false;
        lineRenderer.sharedMaterial.color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_node);
        lineScale = line.localScale;
        // Ends are hidden immediately, and the line keeps its scale at this moment as the base for
        // the bounce curves.
        startAnchor.localScale = endAnchor.localScale = Vector3.zero;
        animTimer = 0;
    }

    public void Disappear()
    {
        if (disappearAnim || bouncedAnim) return;
        animating = true;
        disappearAnim = true;
        lineCollider.enabled = false;
        // The end position is frozen so the shrink lerps from a fixed point even though endAnchor
        // itself moves.
        endAnchorPoint = endAnchor.position;
        animTimer = 0;
    }

    private void Update()
    {
        if (!animating) return;

        if (disappearAnim)
        {
            animTimer += Timers.GameDT / Data.Curves.PlayerLine_Clear.inDuration;
            // A curve value of 1 puts the end at its original spot and 0 collapses it onto the
            // start; the mid mesh is then re-centred and resized to match.
            endAnchor.position = Vector3.Lerp(startAnchor.position, endAnchorPoint, Data.Curves.PlayerLine_Clear.GetCurve("LineShrink").Evaluate(animTimer));
            line.position = startAnchor.position + (endAnchor.position - startAnchor.position) * 0.5f;
            line.localScale = new Vector3((endAnchor.position - startAnchor.position).magnitude, line.localScale.y, 1);
            startAnchor.localScale = endAnchor.localScale = Vector3.one * (Data.Curves.PlayerLine_Clear.GetCurve("EndsShrink").Evaluate(animTimer) * endsScale);
        }
        else if (bouncedAnim)
        {
            animTimer += Timers.GameDT / Data.Curves.PlayerLine_Bounce.inDuration;
            // X grows by half the curve value, so a value of 1 gives 1.5 times the width. Y is
            // scaled directly by its own curve.
            line.localScale = new Vector3(lineScale.x * (1 + Data.Curves.PlayerLine_Bounce.GetCurve("ScaleX").Evaluate(animTimer) * 0.5f), lineScale.y * Data.Curves.PlayerLine_Bounce.GetCurve("ScaleY").Evaluate(animTimer), 1);
        }


        // 1 means the full curve duration has elapsed, whichever animation was running.
        if (animTimer >= 1)
        {
            SetActive(false);
        }
    }
}
