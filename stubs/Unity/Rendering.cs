// Stand-in for the Unity engine's rendering, particles, animation and audio: they hold their values and draw
// nothing. A camera maps screen pixels to the world; animations run for their clip's length and call the clip's
// events on the object, as Unity's animation events do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first live camera tagged MainCamera.</summary>
        public static Camera main => UnityHost.All<Camera>().FirstOrDefault(c => c.live && c.gameObject.tag == "MainCamera");

        /// <summary>
        /// This treats every camera as orthographic and ignores its rotation, whereas Unity also
        /// handles perspective and rotated cameras.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                               c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                               ((w.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height, w.z - c.z);
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public int renderQueue = -1;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
            renderQueue = source.renderQueue;
            properties = new Dictionary<string, object>(source.properties);
        }

        public void SetColor(string property, Color value) { properties[property] = value; }
        public void SetFloat(string property, float value) { properties[property] = value; }
        public float GetFloat(string property) => properties.TryGetValue(property, out object v) && v is float f ? f : 0f;
        public void SetTexture(string property, Texture value) { properties[property] = value; }
        public Texture GetTexture(string property) => properties.TryGetValue(property, out object v) ? v as Texture : null;
        public void SetTextureOffset(string property, Vector2 value) { properties[property + "_ST"] = value; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] Material instance;

        /// <summary>The renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null) { instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial); sharedMaterial = instance; }
                return instance;
            }
            set { instance = value; sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 1f;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public void Clear() { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startSize = 1f;
        public SubEmittersModule subEmitters = new SubEmittersModule();
        public ShapeModule shape = new ShapeModule();
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Emit(int count) { }
        public void Clear() { }

        [Serializable] public class SubEmittersModule { public ParticleSystem birth0; }
        [Serializable] public class ShapeModule { public Vector3 box; }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    /// <summary>Plays clips by state name; the host hands it the clips (as an animator controller would hold them).</summary>
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        [NonSerialized] AnimationClip playing;
        [NonSerialized] float clipTime;

        /// <summary>
        /// Unlike Unity's hash, string.GetHashCode can give different values in different runs of
        /// the process on .NET, so ids should not be stored.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetBool(int id, bool value) { bools[id] = value; }
        /// <summary>
        /// The trigger is dropped, and the stored bools never change the playing clip, whereas
        /// Unity's Animator uses them to drive its state transitions.
        /// </summary>
        public void SetTrigger(int id) { }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playing = clips.FirstOrDefault(c => c.name == stateName);
            clipTime = playing == null ? 0 : normalizedTime * playing.length;
        }

        internal override void EngineUpdate()
        {
            if (playing == null) return;
            float from = clipTime;
            clipTime += updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            AnimationClip clip = playing;
            if (clipTime >= clip.length) playing = null;
            foreach (AnimationEvent e in clip.events)
                if (e.time > from - 1e-6f && e.time <= clipTime) UnityHost.SendToObject(gameObject, e.functionName);
        }
    }

    /// <summary>The legacy animation component: plays its clip for the clip's length.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [NonSerialized] float clipTime = -1f;

        public bool isPlaying => clip != null && clipTime >= 0f && clipTime < clip.length;
        public bool Play() { clipTime = 0f; return clip != null; }
        public void Rewind() { clipTime = 0f; }

        internal override void EngineUpdate()
        {
            if (!isPlaying) return;
            float from = clipTime;
            clipTime += Time.deltaTime;
            foreach (AnimationEvent e in clip.events)
                if (e.time > from - 1e-6f && e.time <= clipTime) UnityHost.SendToObject(gameObject, e.functionName);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Pause or Stop, even when loop is off, whereas Unity clears it
        /// when the clip ends; nothing is heard.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TouchScreenKeyboard { }
}
