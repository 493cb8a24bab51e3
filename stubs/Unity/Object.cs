// Stand-in for the Unity engine's object model: Object, GameObject, components, behaviours with their
// lifecycle messages and coroutines, and the transform hierarchy. The frame loop that drives them is UnityHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)UnityHost.Clone(original);
        public static Object Instantiate(Object original) => UnityHost.Clone(original);
        public static void Destroy(Object obj) { UnityHost.QueueDestroy(obj); }
        public static T FindObjectOfType<T>() where T : Object => UnityHost.FindObjectOfType<T>();
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isActive = true;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, where tag is a property and
        /// assigning a tag that is not defined in the project throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Transform t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            UnityHost.AddRoot(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => isActive;
        public bool activeInHierarchy => isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (isActive == value) return;
            isActive = value;
            UnityHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform) return transform;
                var rt = new RectTransform();
                rt.CopyFrom(transform);
                components[0] = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            UnityHost.Register(c);
            UnityHost.Sync(this);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed);
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        public static GameObject Find(string name) => UnityHost.Find(name);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awakened;

        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform => go.transform;
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        /// <summary>This object's components of the type, then its children's, depth first; the object itself is always
        /// searched, a child only when it is active or includeInactive is set.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(transform, includeInactive, result);
            return result.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> result)
        {
            result.AddRange(t.gameObject.components.OfType<T>().Where(c => !((Component)(object)c).destroyed));
            foreach (Transform child in t.children.ToArray())
                if (includeInactive || child.gameObject.activeSelf) Collect(child, includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool enabledValue = true;
        [NonSerialized] internal bool live;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (go != null) UnityHost.Sync(go);
            }
        }

        /// <summary>Engine work done each frame for live behaviours (animation, particles); none by default.</summary>
        internal virtual void EngineUpdate() { }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    /// <summary>A running coroutine: resumes after Update on the frame its yield is satisfied.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeTime;
        int stepFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready()
        {
            if (Time.frameCount <= stepFrame) return false;
            if (waitFor is WaitForSeconds) return Time.time >= resumeTime;
            if (waitFor is Coroutine c) return c.done;
            if (waitFor is CustomYieldInstruction y) return !y.keepWaiting;
            return true;
        }

        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; break; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitFor = y;
                stepFrame = Time.frameCount;
                if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                return;
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            gameObject = t.gameObject;
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
            parentTransform = t.parentTransform;
            children = t.children;
            foreach (Transform c in children) c.parentTransform = this;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(t)] = this;
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else UnityHost.RemoveRoot(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else UnityHost.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            UnityHost.Sync(gameObject);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        public void SetSiblingIndex(int index)
        {
            // For a root transform this stub does nothing, unlike Unity, where SetSiblingIndex
            // also reorders root objects within their scene.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div0(v.x, localScale.x), Div0(v.y, localScale.y), Div0(v.z, localScale.z));
        }
        static float Div0(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta;
        /// <summary>
        /// offsetMin and offsetMax are plain fields here, independent of sizeDelta and
        /// anchoredPosition; in Unity they are properties derived from and written back to those
        /// values through the anchors.
        /// </summary>
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        /// <summary>
        /// Here anchoredPosition is just the x and y of localPosition; in Unity it is measured from
        /// the anchor reference point, so the two agree only for particular anchor and pivot
        /// settings.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Anchors and pivot are ignored in this stub, which always centres the rect on the pivot
        /// and takes its size from sizeDelta alone. In Unity the size also includes the parent's
        /// size times the anchor spread, and the rect's corner is at minus the pivot times the
        /// size.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Writing size straight into sizeDelta matches Unity only when the anchors on that
            // axis do not stretch. In Unity, stretched anchors make sizeDelta the size minus the
            // parent's size times the anchor spread.
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// The attribute constructors in this stub discard their arguments, unlike Unity, whose
    /// HeaderAttribute, TooltipAttribute and RangeAttribute keep them in public fields (header,
    /// tooltip, min and max) and derive from PropertyAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }
}
