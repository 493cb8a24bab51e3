/*
 * Runs the player ball's physics state, facing, trail, revive history and collision handling.
 * Awake caches the layer ids and components, creates the trail as a child, then calls Reset.
 * LateUpdate runs the base blink first. It then turns the ball upright or along its velocity, and
 * while unfrozen it samples the position every 0.1 s into a five-slot ring that revivePosition
 * reads. Collision and trigger callbacks branch on the other object's layer and notify the current
 * level, score, audio and achievements. They ignore contacts once the level is won. Freeze stores
 * and restores velocity, and Show and Hide pair it with the body's visibility.
 */
using System;
using System.Collections;
using UnityEngine;

public class Ball : BallAnimation
{
    /// <summary>
    /// Public so GameCamera.Reset can take it as the follow target.
    /// </summary>
    [HideInInspector] public Rigidbody2D ballRigidBody;
    CircleCollider2D ballCollider;

    [SerializeField] GameObject body;
    [SerializeField] TrailRenderer trailRendererPrefab;
    /// <summary>
    /// Lifetime copied from the trail instance; ResetTrailRoutine puts it back after clearing.
    /// </summary>
    [NonSerialized] public float trailTime;

    public TrailRenderer trailRenderer { get; private set; }
    public bool Frozen { get; private set; }

    Vector2 freezeVelocity;
    Vector3 rotation;
    [HideInInspector] public bool rotateTowardsUp;
    [SerializeField] public bool rotateWithVelocity = true;
    [SerializeField] public float velocityRotateOffset = 90f;
    public bool alwaysFaceBodyUp;

    protected string lastBounceSound = string.Empty;
    protected string lastSmashSound = string.Empty;
    protected string lastBouncyWallSound = string.Empty;

    ParticleSystem bounceParticles;

    /// <summary>
    /// Static layer ids, written by every Ball's Awake and compared with GameObject.layer in the
    /// collision callbacks.
    /// </summary>
    static int layerPlayerLine;
    static int layerWall;
    static int layerBouncyWall;
    static int layerSmashyWall;
    static int layerCheckpoint;
    static int layerFinishline;
    static int layerPickup;

    float reviveCheckTimer;
    int reviveIndex = 0;
    /// <summary>
    /// Ring of recent positions, written every 0.1 s of game time, so it spans about 0.5 s;
    /// unwritten slots hold Vector3.zero.
    /// </summary>
    Vector3[] revivePoints = new Vector3[5];

    public float trailUISize = 1.8f;

    /// <summary>
    /// reviveIndex points at the next slot to write, which is the oldest sample; stepping before
    /// reading returns the one after it. Example: with slot 1 newest and reviveIndex 2, the getter
    /// moves to 3 and returns a point about 0.3–0.4 s old. Each read also moves the write position.
    /// </summary>
    public Vector3 revivePosition {
        get {
            reviveIndex += 1;
            if (reviveIndex >= revivePoints.Length) {
                reviveIndex = 0;
            }
            return revivePoints[reviveIndex];
        }
    }

    protected override void Awake()
    {
        // Must run first: the Animator it caches is used by base.Reset, reached through Reset at
        // the end of Awake.
        base.Awake();
        layerPlayerLine = LayerMask.NameToLayer("PlayerLine");
        layerWall = LayerMask.NameToLayer("Wall");
        layerBouncyWall = LayerMask.NameToLayer("BouncyWall");
        layerSmashyWall = LayerMask.NameToLayer("SmashyWall");
        layerCheckpoint = LayerMask.NameToLayer("Checkpoint");
        layerFinishline = LayerMask.NameToLayer("Finishline");
        layerPickup = LayerMask.NameToLayer("Pickup");
        ballRigidBody = GetComponent<Rigidbody2D>();
        ballCollider = GetComponent<CircleCollider2D>();

        trailRenderer = Instantiate<TrailRenderer>(trailRendererPrefab);
        trailRenderer.transform.SetParent(transform);
        // Parented first so the offset of 3 along forward is in the ball's local space.
        trailRenderer.transform.localPosition = (Vector3.forward * 3f);
        // Read before any ResetTrail sets the time to -1.
        trailTime = trailRenderer.time;

        // Physics does not spin the ball when the angle is driven from velocity in LateUpdate.
        ballRigidBody.freezeRotation = rotateWithVelocity;

        Reset();
    }

    public void Show() {
        body.SetActive(true);
        Freeze(false);
    }

    public void Hide() {
        body.SetActive(false);
        Freeze(true);
    }

    public void Freeze(bool frozen) {
        // Acting only on a change matters: a second Freeze(true) would otherwise save the zeroed
        // velocity and lose the real one.
        if (Frozen != frozen) {
            Frozen = frozen;

            if (frozen) {
                freezeVelocity = ballRigidBody.velocity;
                ballRigidBody.velocity = Vector3.zero;
                // Kinematic with the collider off, the frozen ball neither moves nor raises
                // collision or trigger callbacks.
                ballRigidBody.isKinematic = true;
                ballCollider.enabled = false;
            }
            else {
                ballRigidBody.velocity = freezeVelocity;
                ballRigidBody.isKinematic = false;
                ballCollider.enabled = true;
            }
        }
    }

    public override void Reset()
    {
        base.Reset();

        gameObject.SetActive(true);
        ResetTrail();

        rotateTowardsUp = false;
        // With the default offset of 90 both branches give -90, so the start pose matches either
        // mode.
        rotation.z = (rotateWithVelocity) ? velocityRotateOffset - 180f : -90f;
        transform.eulerAngles = rotation;
        transform.position = Vector3.zero;

        // Clearing freezeVelocity too keeps a later unfreeze from restoring a pre-reset speed.
        // Frozen itself is left unchanged.
        freezeVelocity = ballRigidBody.velocity = Vector2.zero;
        ballRigidBody.gravityScale = 1f;
    }

    public void ResetTrail() {
        StartCoroutine(ResetTrailRoutine());
    }

    /// <summary>
    /// A negative time is held for two frames, one per yield, so trail points from before a
    /// teleport drop out before the normal lifetime returns.
    /// </summary>
    IEnumerator ResetTrailRoutine() {
        trailRenderer.time = -1;
        yield return 0;
        yield return 0;
        trailRenderer.time = trailTime;
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        if (rotateTowardsUp) {
            // Placed before the early return so the ball keeps righting itself at 375°/s even once
            // its velocity is zero.
            rotation.z = Mathf.MoveTowardsAngle(rotation.z, 0f, 375 * Timers.GameDT);
            transform.eulerAngles = rotation;
        }

        // Paused or at rest, the heading and the revive sampling both stop; Atan2 of a zero vector
        // gives no usable heading.
        if (Timers.GameTimeScale == 0f || ballRigidBody.velocity.sqrMagnitude == 0f)
            return;

        if (rotateWithVelocity && !rotateTowardsUp) {
            // Heading is the angle of the negated velocity plus the offset. Example: moving
            // straight up (0,1) gives Atan2(-1,0) = -90°, plus 90 = 0°, the upright pose. Turn
            // rate is 500°/s.
            rotation.z = Mathf.MoveTowardsAngle(rotation.z, (Mathf.Atan2(-ballRigidBody.velocity.y, -ballRigidBody.velocity.x) * Mathf.Rad2Deg) + velocityRotateOffset, 500f * Timers.GameDT);
            transform.eulerAngles = rotation;
        }

        if (!Frozen) {
            reviveCheckTimer -= Timers.GameDT;
            if (reviveCheckTimer <= 0) {
                // Adding rather than assigning keeps a steady 0.1 s cadence when a frame
                // overshoots.
                reviveCheckTimer += 0.1f;
                revivePoints[reviveIndex] = transform.position;
                reviveIndex += 1;
                if (reviveIndex >= revivePoints.Length) {
                    reviveIndex = 0;
                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        if (LevelCommon.CurrentLevel.didWinLevel)
            return;

        if (c.gameObject.layer == layerPlayerLine) {
            Data.AudioSet.Bounce_Normal.PlayRandomSound();

            PlayerLineDrawer lineDrawer = c.gameObject.GetComponentInParent<PlayerLineDrawer>();
            // Blends 15% of the incoming velocity with a direction near the contact normal, then
            // normalizes and scales to Bounciness, so outgoing speed does not depend on incoming
            // speed. Example: v=(0,-10), n=(0,1), B=8: (0,-1.5)+(0,8)=(0,6.5), giving (0,8).
            ballRigidBody.velocity = (((ballRigidBody.velocity * 0.15f) + (((ballRigidBody.velocity.normalized * 0.25f) + c.contacts[0].normal).normalized * lineDrawer.Bounciness)).normalized * lineDrawer.Bounciness);
            SpawnBounceParticles(c.contacts[0].point, c.contacts[0].normal);
            lineDrawer.LineBounced();

            ScoreManager.BallBounced();
            LevelCommon.CurrentLevel.OnLineBounce();

            // Each line bounce counts toward all five bounce tiers at once.
            Data.Achievements.Bounce_100.IncrementAchievement(1);
            Data.Achievements.Bounce_500.IncrementAchievement(1);
            Data.Achievements.Bounce_1000.IncrementAchievement(1);
            Data.Achievements.Bounce_5000.IncrementAchievement(1);
            Data.Achievements.Bounce_10000.IncrementAchievement(1);

            // Plays only at the moment the remaining count reaches exactly zero in that mode.
            if (LevelCommon.CurrentGameType == GameType.MinimumBounces && ScoreManager.BouncesRemaining == 0) {
                Data.AudioSet.OutOfBounces.PlayRandomSound();
            }
        }
        else if (c.gameObject.layer == layerWall) {
            // A plain wall ends the run; the level receives the contact point and normal.
            LevelCommon.CurrentLevel.BallDied(c.contacts[0].point, c.contacts[0].normal);
        }
        else if (c.gameObject.layer == layerBouncyWall) {
            Data.AudioSet.Bounce_Bouncy.PlayRandomSound();
            if (LevelCommon.CurrentLevel != null)
                LevelCommon.CurrentLevel.SpawnBouncyWallParticles(c.contacts[0].point);
            // ColorMatchLevel derives from SwitchingLevel, so both game types take this cast.
            if (LevelCommon.CurrentLevel.GameType == GameType.Switching || LevelCommon.CurrentLevel.GameType == GameType.ColorMatch)
                (LevelCommon.CurrentLevel as SwitchingLevel).BallBouncedOnSafeWall();
        }
        else if (c.gameObject.layer == layerSmashyWall) {
            // Smashy walls spawn particles here; their sound comes from the trigger callback.
            SpawnBounceParticles(c.contacts[0].point, c.contacts[0].normal);
        }

        if (alwaysFaceBodyUp) {
            // Applied after every collision branch, including layers not handled above.
            body.transform.rotation = Quaternion.identity;
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (LevelCommon.CurrentLevel.didWinLevel)
            return;

        if (c.gameObject.layer == layerPickup)
        {
            Data.AudioSet.Pickup.PlayRandomSound();
            LevelCommon.CurrentLevel.PickupCollected(c.GetComponent<Pickup>());
            // Deactivated so the pickup cannot be collected a second time.
            c.gameObject.SetActive(false);
        }
        else if (c.gameObject.layer == layerCheckpoint)
        {
            Data.AudioSet.Checkpoint.PlayRandomSound();
            (LevelCommon.CurrentLevel as LevelBase).SetCheckpoint(c.GetComponent<CheckPoint>());
        }
        else if (c.gameObject.layer == layerFinishline)
        {
            Data.AudioSet.Finishline.PlayRandomSound();
            // LateUpdate then turns the ball upright and skips the velocity heading.
            rotateTowardsUp = true;
            LevelCommon.CurrentLevel.Win();
            c.GetComponent<Finishline>().Touched();
        }
        else if (c.gameObject.layer == layerSmashyWall)
        {
            Data.AudioSet.Bounce_Smashy.PlayRandomSound();
        }
    }

    /// <summary>
    /// Forwards to the level's particle spawner when a level exists.
    /// </summary>
    public void SpawnBounceParticles(Vector2 position, Vector2 normalDirection) {
        if (LevelCommon.CurrentLevel != null)
            LevelCommon.CurrentLevel.SpawnBounceParticles(position, normalDirection);
    }
}
