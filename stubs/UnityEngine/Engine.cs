// Stand-in for the Unity engine: the host's part of it. A scene is the list of GameObjects made with
// new GameObject; Frame runs Awake, Start, Update and coroutines as the engine's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> _scene = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>What EventSystem.current.IsPointerOverGameObject() reports.</summary>
        public static bool PointerOverUI { get; set; }

        public static IReadOnlyList<GameObject> Objects => _scene;

        internal static void Register(GameObject gameObject) => _scene.Add(gameObject);

        /// <summary>Takes a prefab and its children out of the scene: an asset gets no frames or taps.</summary>
        public static void MarkAsset(GameObject gameObject)
        {
            _scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) MarkAsset(child.gameObject);
        }

        /// <summary>Sets a serialized field by name, as a scene load does.</summary>
        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Members);
                if (info == null) continue;
                info.SetValue(target, value);
                return target;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Runs one frame: Awake, then Start, then Update, then the coroutines that are due.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.elapsed += deltaTime;
            Time.frameCount++;
            // Awake waits for the next Frame after an object is made or activated, unlike Unity,
            // which calls it as soon as an active object is created.
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.awoken || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (!behaviour.awoken || behaviour.started || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // Only Awake, Start and Update are sent each frame; OnEnable, FixedUpdate and
            // LateUpdate, which Unity also calls, never run here.
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (!_coroutines.Contains(coroutine)) continue;
                if (!coroutine.owner.gameObject.activeInHierarchy) _coroutines.Remove(coroutine);
                else if (coroutine.frame < Time.frameCount && Time.elapsed >= coroutine.resumeAt) Step(coroutine);
            }
        }

        /// <summary>A tap on the object: OnMouseDown reaches it if it is active.</summary>
        public static void Tap(GameObject gameObject, bool overUI = false)
        {
            PointerOverUI = overUI;
            if (gameObject.activeInHierarchy) gameObject.SendMessage("OnMouseDown");
            PointerOverUI = false;
        }

        /// <summary>OnApplicationQuit on every active behaviour, then the prefs are saved.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours()) Send(behaviour, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Unloads the scene (OnDestroy on each behaviour) and forgets the prefs held in memory.</summary>
        public static void Reset()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.awoken) Send(behaviour, "OnDestroy");
            }
            _scene.Clear();
            _coroutines.Clear();
            PointerOverUI = false;
            Time.deltaTime = 0f;
            Time.elapsed = 0;
            Time.frameCount = 0;
            Random.InitState(0);
            PlayerPrefs.Forget();
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in _scene.ToArray())
            {
                if (!gameObject.activeInHierarchy) continue;
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
                }
            }
            return behaviours;
        }

        internal static void Send(Component target, string methodName, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(Members))
                {
                    if (method.Name != methodName || method.GetParameters().Length != args.Length) continue;
                    try
                    {
                        method.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        // An exception thrown by a message leaves Frame at once and skips the
                        // remaining behaviours, whereas Unity logs it and goes on with the others.
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            _coroutines.RemoveAll(c => c.routine == routine);
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                _coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = Time.frameCount;
            // Only WaitForSeconds is understood: any other yielded value, a nested IEnumerator
            // included, waits just one frame, whereas Unity runs a yielded coroutine to its end
            // before resuming.
            coroutine.resumeAt = Time.elapsed + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        /// <summary>Copies the object with its children and components; references inside the copy point at the copy.</summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject root = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(root, parent, map);
            copy.name = root.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform)) CopyFields(component, pair.Value, map);
            }
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.transform.SetParentKeepLocal(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                Component made = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour behaviour) ((Behaviour)target).enabled = behaviour.enabled;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members))
                {
                    // Every declared field is copied, serialized or not, and arrays that are not
                    // Object arrays, as well as all lists, stay shared with the original. Unity's
                    // Instantiate copies only serialized fields and gives the copy its own arrays
                    // and lists.
                    object value = field.GetValue(source);
                    if (value is Object reference && map.TryGetValue(reference, out Object mapped)) value = mapped;
                    else if (value is Object[] array)
                    {
                        Object[] copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy[i] != null && map.TryGetValue(copy[i], out Object item)) copy[i] = item;
                        }
                        value = copy;
                    }
                    field.SetValue(target, value);
                }
            }
        }
    }

    public static class Time
    {
        internal static double elapsed;

        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
