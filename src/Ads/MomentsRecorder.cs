/*
 * Singleton front for the Moments GIF Recorder found in the scene. Awake wires the recorder's
 * preprocessing, progress and saved events to instance handlers, and static methods set up, start,
 * pause, save or abort recording. SaveRecording stores the caller's three callbacks and raises
 * isSaving; OnFileSaved and AbortSave lower it, and each handler forwards its recorder event to
 * the stored callback.
 */
using UnityEngine;
using System;
using Moments;

public class MomentsRecorder : MonoSingleton<MomentsRecorder> {

    public static Recorder Recorder {
        get {
            return Instance.recorder;
        }
    }

    private Recorder recorder;
    private Action preprocessingCompleteCallback;
    private Action<int, float> fileSaveProgressCallback;
    private Action<int, string> fileSavedCallback;
    private bool isSaving;

    protected override void Awake() {
        base.Awake();
        // Expects a Recorder to exist in the scene when this Awake runs.
        recorder = FindObjectOfType<Recorder>();
        recorder.OnPreProcessingDone = OnProcessingDone;
        recorder.OnFileSaveProgress = OnFileSaveProgress;
        recorder.OnFileSaved = OnFileSaved;
    }

    /// <summary>
    /// The defaults give a 450x300 capture at 20 fps with buffer size 4, repeat 0 and quality 50;
    /// priority applies to the recorder's worker thread.
    /// </summary>
    public static void SetupRecorder(bool autoAspect = true, int width = 450, int height = 300, int fps = 20, float bufferSize = 4, int repeat = 0, int quality = 50, System.Threading.ThreadPriority priority = System.Threading.ThreadPriority.Normal) {
        Debug.LogError("Setting up recorder");
        Instance.recorder.WorkerPriority = priority;
        Instance.recorder.Setup(autoAspect, width, height, fps, bufferSize, repeat, quality);
    }

    public static void StartRecording() {
        // When the GifRecording setting is off, the Recorder component is disabled and Record is
        // not called.
        if (!GameSettings.GifRecording) {
            Recorder.enabled = false;
            return;
        }
        Recorder.enabled = true;
        Instance.recorder.Record();
    }

    public static void PauseRecording() {
        // Pause and FlushMemory do nothing when no instance exists; FlushMemory then forces a full
        // garbage collection to reclaim what the recorder released.
        if (!IsInstantiated) return;
        Instance.recorder.Pause();
    }

    public static void FlushMemory() {
        if (!IsInstantiated) return;
        Instance.recorder.FlushMemory();
        System.GC.Collect();
    }

    public static void SaveRecording(Action<int, string> onFileSaveComplete = null, Action<int, float> onFileSaveProgressUpdated = null, Action onPreprocessComplete = null) {
        SaveRecording(null, onFileSaveComplete, onFileSaveProgressUpdated, onPreprocessComplete);
    }

    /// <summary>
    /// Refuses, with only a log, while the recorder is preprocessing or a save is running; the
    /// callbacks are then not stored and never called. A null filename uses the recorder's
    /// parameterless Save.
    /// </summary>
    public static void SaveRecording(string filename, Action<int, string> onFileSaveComplete = null, Action<int, float> onFileSaveProgressUpdated = null, Action onPreprocessComplete = null) {
        if (Instance.recorder.State == RecorderState.PreProcessing) {
            Debug.LogError("Preprocessing in progress");
        } else if (Instance.isSaving) {
            Debug.LogError("Saving already in progress");
        } else {
            Instance.fileSavedCallback = onFileSaveComplete;
            Instance.fileSaveProgressCallback = onFileSaveProgressUpdated;
            Instance.preprocessingCompleteCallback = onPreprocessComplete;
            Instance.isSaving = true;
            if (filename == null) {
                Instance.recorder.Save();
            } else {
                Instance.recorder.Save(filename);
            }
        }
    }

    public static void AbortSave() {
        if (!IsInstantiated) return;
        Instance.recorder.AbortSave();
        Instance.isSaving = false;
    }

    void OnProcessingDone() {
        if (preprocessingCompleteCallback != null) {
            preprocessingCompleteCallback();
        }
    }

    void OnFileSaveProgress(int id, float percent) {
        if (fileSaveProgressCallback != null) {
            fileSaveProgressCallback(id, percent);
        }
    }

    void OnFileSaved(int id, string filepath) {
        isSaving = false;
        if (fileSavedCallback != null) {
            fileSavedCallback(id, filepath);
        }
    }
}
