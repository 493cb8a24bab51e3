/*
 * Turns a single tracked touch into a drawn line. It alternates between two PlayerLine objects so
 * the previous line can play its disappear animation while the new one is drawn. Each frame Update
 * counts down a short input lock, reads the tracked finger, and then either starts a line,
 * stretches it, or finalises it when the finger lifts. Line length is capped at 12.5 units, and
 * thickness and bounciness are derived from it.
 */
using UnityEngine;

public class PlayerLineDrawer : MonoBehaviour
{
    [SerializeField] PlayerLine playerLine1;
    [SerializeField] PlayerLine playerLine2;

    bool firstLine = false;

    protected Camera cam;
    PhysicMaterial linePhysicsMaterial;

    bool drawing;
    public bool drawn;
    Vector3 touchPos;
    Vector3 currentPos;
    Vector3 currentScreenPos;
    float lineMag;
    float lockedTime;
    int touchID = -1;
    bool isTouching;
    bool touchedThisFrame;
    Touch currentTouch;
    float age;
    
    /// <summary>
    /// Toggled before every new line, so each touch draws on the other line object.
    /// </summary>
    PlayerLine currentLine { get { return firstLine ? playerLine1 : playerLine2; } }
    public bool CanDraw { get; set; }

    /// <summary>
    /// Thinner as the line gets longer: length 0 gives 0.4 and 12.5 gives 0.15.
    /// </summary>
    float Thickness { get { return 0.15f + (1 - lineMag / 12.5f) * 0.25f; } }
    /// <summary>
    /// Grows linearly with length: 0 gives 4 and 12.5 gives 15.
    /// </summary>
    public float Bounciness { get{ return 4f + (lineMag / 12.5f) * 11f; } }

    public float length { get { return currentLine.length; } }

    private void Awake()
	{
		CanDraw = true;
		cam = Camera.main;

		Reset ();
	}

	public void Reset ()
	{
		drawing = false;
		drawn = false;
        playerLine1.SetActive(false);
        playerLine2.SetActive(false);

		ResetLockTime ();
	}

	public void ResetLockTime ()
	{
		// Input is ignored for 0.125 seconds of game time after a reset.
		lockedTime = 0.125f;
	}

	public void LineBounced ()
	{
		drawing = false;
        currentLine.Bounced();
	}

    private void Update()
    {
        lockedTime -= Timers.GameDT;

        if (LevelCommon.CurrentLevel.GameType == GameType.MinimumBounces)
        {
            // In minimum-bounce levels, drawing is switched off once no bounces remain.
            if (ScoreManager.BouncesRemaining <= 0)
            {
                CanDraw = false;
            }
        }

        if (!CanDraw || lockedTime > 0) return;
        if (LevelCommon.CurrentLevel == null) return;

        if (Input.touchCount > 0)
        {
            // When no finger is tracked, the first touch's finger id is adopted; after that only
            // touches with that id are read.
            if (touchID == -1)
            {
                touchID = Input.GetTouch(0).fingerId;
            }
            for (int i = 0; i < Input.touchCount; i++)
            {
                currentTouch = Input.GetTouch(i);

                if (touchID != currentTouch.fingerId) continue;

                if (currentTouch.phase == TouchPhase.Began)
                {
                    touchedThisFrame = true;
                }
                else if (currentTouch.phase == TouchPhase.Stationary || currentTouch.phase == TouchPhase.Moved)
                {
                    isTouching = true;
                }
                else
                {
                    // Ended or cancelled phases count as not touching, which lets the drawing
                    // branch below finalise the line.
                    isTouching = false;
                }
                currentScreenPos = currentTouch.position;
                break;
            }
        }
        else
        {
            isTouching = false;
        }

		if (touchedThisFrame)
		{
            touchedThisFrame = false;
            // Touch screen coordinates become world positions on the z = 0 plane, and start and
            // end both begin at the touch point.
            currentPos = touchPos = cam.ScreenToWorldPoint(currentScreenPos);            
            touchPos.z = currentPos.z = 0f;

            // The line about to be reused again is animated away before the toggle switches to the
            // other line object.
            if (currentLine.IsActive)
            {
                currentLine.Disappear();
            }

            firstLine = !firstLine;
            StartLine();
            DrawLine();
		}
		else if (drawing && isTouching)
		{
            currentPos = cam.ScreenToWorldPoint(currentScreenPos);
            currentPos.z = 0f;

            float lmag = (currentPos - touchPos).magnitude;

            if (lmag > 12.5f)
            {                
                // Clamped along the same direction. A finger 20 units away draws a 12.5-unit line
                // pointing at it.
                currentPos = touchPos + (currentPos - touchPos).normalized * 12.5f;
                DrawLine();
            }
            else if (lmag > 0.1f)
            {
                DrawLine();
            }
		}
		else if (drawing)
		{
			// The finger is no longer down while a line is being drawn, so the line is committed.
			FinaliseLine ();
		}


        
    }

	private void StartLine ()
	{
        drawing = true;
        currentLine.SetActive(true);
	}

	private void DrawLine ()
	{
        lineMag = (currentPos - touchPos).magnitude;
        currentLine.DrawLine(touchPos, currentPos, lineMag, Thickness);
    }

	void FinaliseLine ()
	{
		drawing = false;

		drawn = true;
        // The level is told about player input once a line is completed.
        LevelCommon.CurrentLevel.UnfreezeBallIfFirstInput();
	}

}
