/*
 * Loops a gesture hint in four phases, driven by a timer that runs from 0 to 1 in each phase. The
 * phases are a wait, a fade-in while the finger moves from pointStart to pointA, a drag from
 * pointA to pointB that reveals the line, and a fade-out. The finger sprite and the line material
 * share colour c, whose alpha the curves drive.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    [SerializeField]
    private Transform finger, line, pointStart, pointA, pointB;

    private const float LineScale = 0.05f;
    private SpriteRenderer fingerSR;
    private Renderer lineSR;

    private Vector2 texOffset;
    private Color c;

    private void Awake() {
        lineSR = line.GetComponent<Renderer>();
        fingerSR = finger.GetComponent<SpriteRenderer>();

        c = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.g_pickup);
        c.a = 0;

        fingerSR.color = c;
        lineSR.sharedMaterial.color = c;

        // Awake resets timer to 0, so the first wait lasts one full delay.
        phase = 0;
        timer = 0;
        SetTexOffset(0);
    }

    private int phase;
    private float timer = -2;

    private void Update() {
        if (phase == 0) {
            timer += Timers.GameDT / Data.Curves.Tutorial.delay;
        } else if (phase == 1) {
            timer += Timers.GameDT / Data.Curves.Tutorial.inDuration;
            UpdateAlpha(Data.Curves.Tutorial.GetCurve("Alpha").Evaluate(timer));
            UpdateFingerPos(pointStart.position, pointA.position, Data.Curves.Tutorial.GetCurve("MoveToStart").Evaluate(timer));
        } else if (phase == 2) {
            timer += Timers.GameDT / Data.Curves.Tutorial.outDuration;
            UpdateFingerPos(pointA.position, pointB.position, Data.Curves.Tutorial.GetCurve("DrawLine").Evaluate(timer));
            SetTexOffset(Data.Curves.Tutorial.GetCurve("DrawLine").Evaluate(timer));
        } else if (phase == 3) {
            timer += Timers.GameDT / Data.Curves.Tutorial.inDuration;
            // Evaluating at 1 - timer plays the fade-in curve backwards.
            UpdateAlpha(Data.Curves.Tutorial.GetCurve("Alpha").Evaluate(1 - timer));
        }

        // IncrementPhase subtracts 1 instead of zeroing, carrying any overshoot into the next
        // phase; after phase 3 it wraps to 0 and resets the line.
        if (timer >= 1) {
            IncrementPhase();
        }
    }

    private void IncrementPhase() {
        phase++;
        if (phase >= 4) {
            phase = 0;
            SetTexOffset(0);
        }
        timer -= 1;
    }

    private void UpdateAlpha(float normT) {
        c.a = normT;
        fingerSR.color = c;
        lineSR.sharedMaterial.color = c;
    }

    private void UpdateFingerPos(Vector3 start, Vector3 end, float normT) {
        finger.transform.position = Vector3.Lerp(start, end, normT);
    }

    private void SetTexOffset(float normT) {
        // The offset snaps to steps of LineScale: normT 0.5 gives floor(0.51/0.05) = 10, so x = 1
        // - 0.5 = 0.5, and normT 0 gives x = 1. The added 0.01 keeps exact step values from
        // dropping a step through float error.
        texOffset.x = 1 - Mathf.Floor((normT + 0.01f) / LineScale) * LineScale;
        lineSR.sharedMaterial.mainTextureOffset = texOffset;
    }
}
