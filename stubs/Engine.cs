/*
 * Stand-in for the Unity engine's player loop. Not part of Unity: the start (player/) drives it.
 * It keeps the loaded scene's objects, calls Awake, Start and Update, steps coroutines, copies
 * objects for Instantiate, switches scenes and delivers clicks. It draws nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public long afterFrame;
            public double until;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<Routine> routines = new List<Routine>();
        static bool building;
        static long frame;
        internal static double time;
        internal static bool mouseDown;
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        internal static string pendingLoadScene;

        /// <summary>Registers the code that builds a scene's objects, as a scene file would.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Takes an object (with its children) out of the scene as a prototype for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null);
            roots.Remove(go);
            return go;
        }

        /// <summary>Scene objects, kept ones included, depth first; prefabs are outside.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(root => root.Tree());
        }

        /// <summary>Objects active in the hierarchy under no CanvasGroup of alpha 0.</summary>
        public static List<GameObject> Visible()
        {
            return SceneObjects().Where(go => go.activeInHierarchy
                && !Groups(go).Any(g => g.alpha == 0)).ToList();
        }

        static IEnumerable<GameObject> Path(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                yield return t.gameObject;
        }

        /// <summary>The CanvasGroups on the object and its ancestors.</summary>
        static IEnumerable<CanvasGroup> Groups(GameObject go)
        {
            return Path(go).Select(o => o.GetComponent<CanvasGroup>()).Where(g => g);
        }

        /// <summary>Runs one frame: Start, Update, coroutines, then a pending scene switch.</summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            List<Component> live = Live().ToList();
            Start(live);
            foreach (Component c in live)
                if (c.started && Runs(c))
                    Send(c, "Update");
            foreach (Routine r in routines.ToList())
                if (!r.owner)
                    routines.Remove(r);
                else if (frame > r.afterFrame && time >= r.until - 1e-6)
                    Step(r);
            mouseDown = false;
            if (pendingScene != null)
                Switch(pendingScene);
            else if (pendingLoad != null && pendingLoad.allowSceneActivation)
                Switch(pendingLoadScene);
        }

        /// <summary>Runs Start on the components that run and have not had it.</summary>
        static void Start(List<Component> live)
        {
            foreach (Component c in live)
                if (!c.started && Runs(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
        }

        /// <summary>A click on an object: mouse button 0 goes down for one frame.</summary>
        public static void Click(GameObject target)
        {
            mouseDown = true;
            Camera camera = Object.FindObjectOfType<Camera>();
            Vector2 point = target.transform.position;
            bool reaches = Groups(target).All(g => g.blocksRaycasts)
                && Path(target).All(o => o.components.OfType<Image>().All(image => image.IsRaycastLocationValid(point, camera)));
            GameObject handler = reaches ? Path(target).FirstOrDefault(o => o.GetComponent<IPointerClickHandler>() != null) : null;
            if (handler != null)
                foreach (IPointerClickHandler h in handler.components.OfType<IPointerClickHandler>().ToList())
                    h.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
            Frame();
        }

        /// <summary>A tap on no object.</summary>
        public static void Tap()
        {
            mouseDown = true;
            Frame();
        }

        internal static bool Interactable(Component c)
        {
            return Groups(c.gameObject).All(g => g.interactable);
        }

        static IEnumerable<Component> Live()
        {
            return SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToList()).Where(c => c.awoken);
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled);
        }

        static void Send(Component c, string message)
        {
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(c.GetType(), message)] = m;
            }
            try
            {
                m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>Runs Awake on the components of an active object and its children that have not had it.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy || !roots.Contains(go.Root))
                return;
            foreach (GameObject o in go.Tree().ToList())
                if (o.activeInHierarchy)
                    foreach (Component c in o.components.ToList())
                        if (!c.awoken && !c.destroyed)
                        {
                            c.awoken = true;
                            Send(c, "Awake");
                        }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.afterFrame = frame;
            r.until = time + (r.steps.Current is YieldInstruction wait ? wait.seconds : 0);
        }

        /// <summary>Loads a scene: its objects get Awake and then Start before the frame ends, as before Unity draws it.</summary>
        static void Switch(string name)
        {
            pendingScene = null;
            pendingLoad = null;
            foreach (GameObject root in roots.ToList())
                if (!root.kept)
                    Destroy(root);
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in roots.ToList())
                Awaken(root);
            Start(Live().ToList());
        }

        internal static void Destroy(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (GameObject o in go.Tree().ToList())
            {
                o.destroyed = true;
                foreach (Component part in o.components)
                    part.destroyed = true;
            }
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        /// <summary>
        /// Copies an object with its children and components and their field values; references
        /// inside the copy point at the copy, and every UnityEvent is a new one.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component part = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(part);
                copies[c] = part;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, copies).transform.SetParent(copy.transform);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    object value = f.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out Object copy))
                        value = copy;
                    else if (value is Events.UnityEvent)
                        value = new Events.UnityEvent();
                    f.SetValue(to, value);
                }
        }
    }
}
