// Builds scene objects in code, as Unity's scene and prefab files would hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Static helpers that build objects, set fields by reflection, and finally fill unset script
    /// references with blank placeholders.
    /// </summary>
    public static class Builder
    {
        /// <summary>
        /// Instance fields of any visibility. The lookups below add DeclaredOnly and search each
        /// type in the base chain on its own, so private fields declared on a base type are found
        /// too.
        /// </summary>
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A GameObject under parent (UI objects get a RectTransform).</summary>
        public static GameObject Obj(string name, Transform parent = null, params Type[] components)
        {
            // Only a RectTransform parent makes a UI object. A null parent or a plain Transform
            // yields an ordinary Transform, so building under UIPrefabs makes UI objects.
            bool ui = parent is RectTransform;
            var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            // Passing false keeps the local position, rotation and scale as created instead of
            // adjusting them to keep the world placement.
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>
        /// Unlike Obj, always adds a RectTransform, even with a null parent, which root UI objects
        /// need.
        /// </summary>
        public static GameObject Ui(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static T Add<T>(string name, Transform parent) where T : Component => Obj(name, parent, typeof(T)).GetComponent<T>();

        /// <summary>Sets a serialized field, private or public, declared on the object's type or a base type.</summary>
        public static void Set(object target, string field, object value)
        {
            // Walks from the runtime type up through each base type. The first type that declares
            // the name wins, so a derived field hides a base field of the same name.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
            }
            // A name no type in the chain declares throws, so a misspelt field fails during
            // building rather than staying unset.
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        public static object Get(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(target);
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        public static Material Material(string name, Color color) => new Material { name = name, color = color };

        /// <summary>
        /// Each tuple becomes an event calling the named function at that time; for example (0.5f,
        /// "PlayCrownSound") fires half a second into a 1-second clip.
        /// </summary>
        public static AnimationClip Clip(string name, float length, params (float time, string function)[] events)
        {
            var clip = new AnimationClip { name = name, length = length };
            foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
            return clip;
        }

        /// <summary>Array sizes the code indexes, by Type.field; other unset object arrays stay empty.</summary>
        public static readonly Dictionary<string, int> ArraySizes = new Dictionary<string, int>
        {
            { "GameScreen.unobtainedPickups", 3 }, { "GameScreen.obtainedPickups", 3 }, { "GameScreen.singlePickupFlashes", 3 },
            { "GameEndScreen.unobtainedPickups", 3 }, { "GameEndScreen.obtainedPickups", 3 },
            { "LevelButton.progressIcons", 3 }, { "CustomiseButton.themePreviews", 5 },
            { "SwitchingLevel.cornerWalls", 4 }, { "CheckPoint.glows", 2 }, { "Finishline.glows", 2 }, { "Finishline.touchGlows", 2 },
        };

        /// <summary>Unset references that the code tests for null, left unset.</summary>
        static readonly HashSet<string> LeftUnset = new HashSet<string> { "LevelPiece.savedMesh", "LinePathMover.shapeRB", "LinePathMover.path", "Assets.GifSharePopup", "CustomisePreviewBall.ball", "CustomiseScreen.selectedBall" };

        /// <summary>Labels, by Type.field, that the game hides by hiding another object of the same script: that object's field.</summary>
        static readonly Dictionary<string, string> HiddenWith = new Dictionary<string, string>
        {
            { "CustomiseScreen.unlockPointsCount", "unlockPointsRoot" },
            { "CommunityLevelButton.unlockTypeText", "lockedRoot" }, { "CommunityLevelButton.unlockProgressText", "lockedRoot" },
            { "CommunityLevelButton.completedTime", "completedContainer" }, { "CommunityLevelButton.completedTimeMS", "completedContainer" },
            { "LevelButton.lockedLevelNumber", "lockedRoot" }, { "LevelButton.unplayedLevelNumber", "unplayedRoot" }, { "LevelButton.playedLevelNumber", "playedRoot" },
            { "ModeSelectScreen.marathonLockedText", "marathonLocked" }, { "ModeSelectScreen.dailyLockedText", "dailyLocked" },
            { "ModeSelectScreen.dailyEndlessLockedText", "dailyEndlessLocked" }, { "ModeSelectScreen.minimalLockedText", "minimalLocked" },
        };

        /// <summary>Gives every unset serialized object reference of the game's scripts under the roots a blank
        /// placeholder: a child object named after the field with the component the field's type asks for
        /// (a separate inactive prefab object where the field names a prefab).</summary>
        public static void FillPlaceholders(IEnumerable<GameObject> roots, Transform prefabHolder)
        {
            // Starts with every script under the roots, inactive ones included. Placeholder
            // enqueues the scripts on each new object, so their own fields are filled in turn.
            var queue = new Queue<MonoBehaviour>(roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)));
            // Only scripts from the assembly defining LevelCommon are filled; engine and library
            // components are skipped below.
            Assembly game = typeof(LevelCommon).Assembly;
            while (queue.Count > 0)
            {
                MonoBehaviour c = queue.Dequeue();
                if (c.GetType().Assembly != game) continue;
                foreach (FieldInfo f in SerializedObjectFields(c.GetType()))
                {
                    // The key uses the declaring type, so an inherited field matches its base
                    // type's table entry.
                    string key = f.DeclaringType.Name + "." + f.Name;
                    if (LeftUnset.Contains(key)) continue;
                    // The name test ignores case, so "levelGridPrefab" or "PrefabRoot" both count.
                    // Their placeholders go under prefabHolder, which the caller keeps inactive.
                    bool prefab = f.Name.ToLowerInvariant().Contains("prefab");
                    // Listed labels go under the container named by HiddenWith; for example
                    // LevelButton.lockedLevelNumber goes under the object in lockedRoot. Other
                    // fields go under the script's own object.
                    Transform parent = prefab ? prefabHolder : HiddenWith.TryGetValue(key, out string root) ? Container(c, root) : c.transform;
                    if (f.FieldType.IsArray)
                    {
                        var array = (Array)f.GetValue(c);
                        // A non-empty array is kept. A null or empty array with no ArraySizes
                        // entry stays as it is. CheckPoint.glows gets 2 placeholders named glows0
                        // and glows1.
                        if ((array != null && array.Length > 0) || !ArraySizes.TryGetValue(key, out int size)) continue;
                        array = Array.CreateInstance(f.FieldType.GetElementType(), size);
                        for (int i = 0; i < size; i++) array.SetValue(Placeholder(f.FieldType.GetElementType(), f.Name + i, parent, queue), i);
                        f.SetValue(c, array);
                    }
                    else if ((f.GetValue(c) as UnityEngine.Object) == null)
                        f.SetValue(c, Placeholder(f.FieldType, f.Name, parent, queue));
                }
            }
        }

        /// <summary>The object in the script's field, a placeholder under the script if it is unset.</summary>
        static Transform Container(MonoBehaviour c, string field)
        {
            // If the field holds no GameObject, a child named after the field is made and stored.
            // Later labels with the same root then share that child.
            if (!(Get(c, field) is GameObject go)) Set(c, field, go = Obj(field, c.transform));
            return go.transform;
        }

        static IEnumerable<FieldInfo> SerializedObjectFields(Type type)
        {
            // Stops at MonoBehaviour, so fields of MonoBehaviour and the engine types above it are
            // never visited.
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    // Keeps non-static fields not marked NonSerialized that are public or carry
                    // SerializeField.
                    if (f.IsStatic || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    // Arrays count by element type; only arrays are unwrapped, so a list of
                    // objects is not returned.
                    Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) yield return f;
                }
        }

        static UnityEngine.Object Placeholder(Type type, string name, Transform parent, Queue<MonoBehaviour> queue)
        {
            // Other object types, such as materials or clips, are made directly; true allows a
            // non-public parameterless constructor.
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
                return (UnityEngine.Object)Activator.CreateInstance(type, true);
            GameObject go = Obj(name, parent);
            if (type == typeof(GameObject)) return go;
            // A RectTransform field gets one added first. Both transform kinds then return the
            // object's transform instead of a script.
            if (type == typeof(RectTransform)) go.AddComponent<RectTransform>();
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            // Recipe components go on before the script so it finds them on its own object. A
            // component already of the requested type is reused instead of added twice.
            foreach (Type extra in Recipe(type)) go.AddComponent(extra);
            Component c = go.GetComponent(type) ?? go.AddComponent(type);
            // Enqueues every script on the new object, including the one just added, so
            // placeholders can nest to any depth.
            foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>(true)) queue.Enqueue(m);
            return c;
        }

        /// <summary>Components a script finds on its own object.</summary>
        static IEnumerable<Type> Recipe(Type type)
        {
            // Matches are by IsAssignableFrom, so subclasses of UIButton, UIScreenBase and
            // SpriteRendererThemedElement also get these. DiamondToCrownAnim and MainMenuLogoAnim
            // match by exact type only.
            if (typeof(UIButton).IsAssignableFrom(type)) yield return typeof(UnityEngine.UI.Button);
            if (typeof(UIScreenBase).IsAssignableFrom(type) || type == typeof(PauseScreen)) yield return typeof(CanvasGroup);
            if (typeof(SpriteRendererThemedElement).IsAssignableFrom(type)) yield return typeof(SpriteRenderer);
            if (type == typeof(DiamondToCrownAnim) || type == typeof(MainMenuLogoAnim)) yield return typeof(Animation);
        }
    }
}
