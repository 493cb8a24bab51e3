// Part of the SDK stand-ins: SDKs answer on a later frame, as their native side would; this runs those answers.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SdkCallbacks : MonoBehaviour
{
    static SdkCallbacks runner;
    readonly Queue<Action> pending = new Queue<Action>();

    /// <summary>Runs the action at the next frame.</summary>
    public static void NextFrame(Action action)
    {
        if (runner == null) runner = new GameObject("SdkCallbacks").AddComponent<SdkCallbacks>();
        runner.pending.Enqueue(action);
    }

    void Update()
    {
        for (int n = pending.Count; n > 0; n--) pending.Dequeue()();
    }
}
