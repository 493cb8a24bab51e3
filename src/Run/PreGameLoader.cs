/*
 * Loads the run scene asynchronously, activating it once ready, while the ball bounces at a height
 * of the bounce curve at the current time plus one, with x and z staying zero.
 */
using UnityEngine;

public class PreGameLoader : MonoBehaviour {

    [SerializeField]
    private Transform ball;

    [SerializeField]
    private AnimationCurve bounceCurve;

    private Vector3 ballpos = Vector3.zero;

    private void Start() {
        AsyncOperation ao = Application.LoadLevelAsync((int)Scenes.RunScene);
        ao.allowSceneActivation = true;
    }

    private void Update() {
        ballpos.y = bounceCurve.Evaluate(Time.time) + 1;
        ball.position = ballpos;
    }

}
