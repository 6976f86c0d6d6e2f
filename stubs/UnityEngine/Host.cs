// Part of the Unity engine stand-in, and not engine API: the hooks by which a host program plays the engine's part.
// It steps frames, loads prefabs and builds scenes through what the host registers, lists PlayerPrefs and resets it all.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static int? sceneToLoad;

        /// <summary>Gives the prefab for a Resources path, or null.</summary>
        public static Func<string, GameObject> PrefabLoader;

        /// <summary>Builds the scene of that build index.</summary>
        public static Action<int> SceneBuilder;

        public static bool QuitRequested { get; internal set; }

        /// <summary>The scene's objects, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;

        public static void Reset()
        {
            objects.Clear();
            assets.Clear();
            invokes.Clear();
            destroys.Clear();
            sceneToLoad = null;
            PrefabLoader = null;
            SceneBuilder = null;
            QuitRequested = false;
            PlayerPrefs.values.Clear();
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Heyzap.HZInterstitialAd.ad.available = Heyzap.HZVideoAd.ad.available = false;
        }

        /// <summary>One frame: Awake, Start, physics, Update, LateUpdate, due Invokes, then Destroys and a scene load.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            List<MonoBehaviour> waking;
            while ((waking = Behaviours().Where(b => !b.awoken).ToList()).Count > 0)
            {
                foreach (var behaviour in waking)
                {
                    behaviour.awoken = true;
                    Run(behaviour, "Awake");
                }
            }
            foreach (var behaviour in Behaviours().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                // Start is invoked like any parameterless method. A Start that returns IEnumerator
                // only builds its iterator, and none of its body runs. Unity instead runs such a
                // Start as a coroutine.
                Run(behaviour, "Start");
            }
            // Each active body moves only by velocity times deltaTime, once per Step, with no
            // gravity, drag or collisions. Unity's physics applies gravity by default and steps on
            // a fixed timestep.
            foreach (var body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (var method in new[] { "Update", "LateUpdate" })
            {
                foreach (var behaviour in Behaviours().Where(b => b.started).ToList())
                {
                    Run(behaviour, method);
                }
            }
            foreach (var due in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                if (!due.behaviour.gameObject.destroyed)
                {
                    Run(due.behaviour, due.method);
                }
            }
            foreach (var gone in destroys.OfType<GameObject>().ToList())
            {
                gone.transform.SetParent(null);
                Remove(o => o.transform.root.gameObject == gone);
            }
            destroys.Clear();
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                Remove(o => !o.transform.root.gameObject.kept);
                Time.timeSinceLevelLoad = 0;
                Debug.Log("Loaded scene " + scene);
                SceneBuilder?.Invoke(scene);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

        static void Remove(Predicate<GameObject> match)
        {
            foreach (var gone in objects.Where(o => match(o)))
            {
                gone.destroyed = true;
            }
            objects.RemoveAll(match);
        }

        internal static IEnumerable<MethodInfo> Methods(MonoBehaviour behaviour, string name)
        {
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name))
                {
                    yield return method;
                }
            }
        }

        static void Run(MonoBehaviour behaviour, string name)
        {
            foreach (var method in Methods(behaviour, name).Where(m => m.GetParameters().Length == 0))
            {
                Call(behaviour, method, null);
            }
        }

        /// <summary>An exception in a script is logged, as the engine does, and the frame goes on.</summary>
        internal static void Call(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        /// <summary>Points a copied script's references to parts of the prefab at the same parts of the copy.</summary>
        internal static void PointInto(MonoBehaviour behaviour, Dictionary<Object, Object> copies)
        {
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(behaviour) is Object part && copies.TryGetValue(part, out var copy))
                    {
                        field.SetValue(behaviour, copy);
                    }
                    else if (field.GetValue(behaviour) is Object[] parts)
                    {
                        var array = (Object[])parts.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            array[i] = array[i] != null && copies.TryGetValue(array[i], out var each) ? each : array[i];
                        }
                        field.SetValue(behaviour, array);
                    }
                }
            }
        }
    }
}
