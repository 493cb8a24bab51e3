// Stand-in for the Moments GIF recorder: while recording it keeps a ring of frame slots (blank placeholder
// frames, as nothing is rendered here) at its frame rate, asking the overlay to refresh before each one; saving
// writes those frames as a GIF file over the next frames, reporting progress, then reports the file's path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Moments
{
    public enum RecorderState { Recording, Paused, PreProcessing }

    public class Recorder : MonoBehaviour
    {
        public Action OnPreProcessingDone;
        public Action<int, float> OnFileSaveProgress;
        public Action<int, string> OnFileSaved;
        public Action OnOverlayWillRender;
        public ThreadPriority WorkerPriority = ThreadPriority.Normal;

        public RecorderState State { get; private set; } = RecorderState.Paused;
        public int FramesPerSecond { get; private set; } = 15;
        public bool IsEmpty => count == 0;

        RenderTexture[] frames = new RenderTexture[45];
        int next, count, captured, saveId;
        float timer;
        List<RenderTexture> saving;
        string savePath;
        int saved;

        /// <summary>
        /// Only fps and bufferSize take effect here; the Moments recorder also uses the size,
        /// aspect, repeat count and quality for the GIF it makes.
        /// </summary>
        public void Setup(bool autoAspect, int width, int height, int fps, float bufferSize, int repeat, int quality)
        {
            FramesPerSecond = fps;
            frames = new RenderTexture[Math.Max(1, (int)(fps * bufferSize))];
            FlushMemory();
        }

        public void Record() { State = RecorderState.Recording; }
        public void Pause() { if (State == RecorderState.Recording) State = RecorderState.Paused; }

        public void FlushMemory()
        {
            Array.Clear(frames, 0, frames.Length);
            next = count = 0;
        }

        public RenderTexture[] GetFrames() => frames;
        public int GetFirstFrame() => count < frames.Length ? 0 : next;

        public void Save() { Save(DateTime.Now.ToString("yyyyMMddHHmmssfff")); }

        public void Save(string filename)
        {
            State = RecorderState.PreProcessing;
            saving = new List<RenderTexture>();
            for (int i = 0; i < count; i++) saving.Add(frames[(GetFirstFrame() + i) % frames.Length]);
            Directory.CreateDirectory(Application.persistentDataPath);
            savePath = Path.Combine(Application.persistentDataPath, filename + ".gif");
            saved = 0;
            saveId++;
            State = RecorderState.Paused;
            if (OnPreProcessingDone != null) OnPreProcessingDone();
        }

        public void AbortSave() { saving = null; }

        void Update()
        {
            if (State == RecorderState.Recording)
            {
                timer += Time.unscaledDeltaTime;
                while (timer >= 1f / FramesPerSecond)
                {
                    timer -= 1f / FramesPerSecond;
                    if (OnOverlayWillRender != null) OnOverlayWillRender();
                    frames[next] = new RenderTexture { name = "frame " + captured++ };
                    next = (next + 1) % frames.Length;
                    count = Math.Min(count + 1, frames.Length);
                }
            }
            if (saving != null) SaveSome();
        }

        void SaveSome()
        {
            // Ten frames count as saved per Update, all on the main thread, and the file is
            // written in one go at the end. Moments encodes on a worker thread at WorkerPriority,
            // which nothing here reads.
            saved = Math.Min(saving.Count, saved + 10);
            if (OnFileSaveProgress != null) OnFileSaveProgress(saveId, saving.Count == 0 ? 1f : (float)saved / saving.Count);
            if (saved < saving.Count) return;
            File.WriteAllBytes(savePath, Gif(saving.Count));
            saving = null;
            if (OnFileSaved != null) OnFileSaved(saveId, savePath);
        }

        /// <summary>A GIF of blank 1x1 frames, one per recorded frame, looping.</summary>
        byte[] Gif(int frameCount)
        {
            var gif = new List<byte>();
            gif.AddRange(System.Text.Encoding.ASCII.GetBytes("GIF89a"));
            gif.AddRange(new byte[] { 1, 0, 1, 0, 0x80, 0, 0, 0, 0, 0, 0xFF, 0xFF, 0xFF });
            gif.AddRange(new byte[] { 0x21, 0xFF, 0x0B });
            gif.AddRange(System.Text.Encoding.ASCII.GetBytes("NETSCAPE2.0"));
            gif.AddRange(new byte[] { 3, 1, 0, 0, 0 });
            byte delay = (byte)(100 / FramesPerSecond);
            for (int i = 0; i < Math.Max(1, frameCount); i++)
            {
                gif.AddRange(new byte[] { 0x21, 0xF9, 4, 0, delay, 0, 0, 0 });
                gif.AddRange(new byte[] { 0x2C, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x44, 0x01, 0 });
            }
            gif.Add(0x3B);
            return gif.ToArray();
        }
    }
}
