/*
 * Plays the main-menu logo animation with a copy of the current character's UI ball mounted under
 * a placeholder transform. PlayAnim reuses that copy while it still matches the current character,
 * otherwise replaces it, then restarts the Animation from the beginning and speeds up the
 * background grid. While the animation runs, LateUpdate copies targetTrailAlpha into the trail
 * material's "_MaskOffset" property.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuLogoAnim : MonoBehaviour
{
    private Animation anim;
    /// <summary>
    /// LateUpdate copies this into the trail material only while the animation is playing, and only
    /// when it differs from actualTrailAlpha.
    /// </summary>
    [SerializeField] private float targetTrailAlpha;
    private float actualTrailAlpha;
    [SerializeField] private Image trail;
    [SerializeField] private RectTransform ballTransform;
    private RectTransform avatarBall;

    private void Awake()
    {
        anim = GetComponent<Animation>();
        // Hides the placeholder's own Image so that only the instantiated ball child is drawn.
        ballTransform.GetComponent<Image>().enabled = false;
    }

    public void PlayAnim()
    {
        RectTransform ball = Assets.Instance.GetUIBall(DCharacter.Current);

        // Unity names a clone "<prefab>(Clone)", so StartsWith matches a copy of the same ball and
        // lets it be reused.
        if (avatarBall == null || !avatarBall.name.StartsWith(ball.name))
        {
            if (avatarBall != null)
            {
                avatarBall.gameObject.SetActive(false);
                GameObject.Destroy(avatarBall.gameObject);
            }
            
            avatarBall = GameObject.Instantiate(ball);
            avatarBall.SetParent(ballTransform);
            avatarBall.localPosition = Vector3.zero;
            avatarBall.localEulerAngles = Vector3.zero;
            avatarBall.localScale = Vector3.one * 0.65f;
            if (Assets.Instance.GetBallPrefab(DCharacter.Current).rotateWithVelocity)
            {
                // For balls that rotate with velocity, the copy is turned to the prefab's rotate
                // offset minus 90 degrees.
                avatarBall.localEulerAngles =
                    new Vector3(0, 0, Assets.Instance.GetBallPrefab(DCharacter.Current).velocityRotateOffset - 90);
            }
        }

        anim.Rewind();
        anim.Play();

        BackgroundGrid.Instance.SpeedIn();
    }

    private void LateUpdate()
    {
        if (!anim.isPlaying)
        {
            return;
        }

        // Writes the material only on a change, not on every frame.
        if (actualTrailAlpha != targetTrailAlpha)
        {
            actualTrailAlpha = targetTrailAlpha;
            trail.material.SetFloat("_MaskOffset", actualTrailAlpha);
        }
    }
}
