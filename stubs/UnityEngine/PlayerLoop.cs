// Stand-in for the Unity engine: the player loop, which is the host's side. The example and the
// tests call Run to play seconds of game time, frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// One frame's length in seconds; a power of two, so that Time.time adds up exactly.
        /// </summary>
        public const float FrameTime = 1f / 64;

        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, bool invoke)> coroutines = new List<(MonoBehaviour, IEnumerator, bool)>();
        internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();

        /// <summary>
        /// Runs frames for the given seconds of unscaled time, or until Application.Quit.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && Application.isPlaying; t += FrameTime)
                Frame();
        }

        /// <summary>
        /// Makes an object that stands for a prefab: it is not in the scene, and Instantiate
        /// copies it into the scene.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>
        /// Unloads the scene and starts time again, as loading a new game does.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.scene)
                g.destroyed = true;
            GameObject.scene.Clear();
            coroutines.Clear();
            destroys.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Time.deltaTime = FrameTime;
            Application.isPlaying = true;
        }

        static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = GameObject.scene.Where(g => g.inScene && g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.gameObject.activeInHierarchy))
                Send(b, "Update");
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && (c.owner.IsDestroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()))
                    coroutines.Remove(c);
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed)
                return;
            List<GameObject> tree = g.Tree().ToList();
            foreach (MonoBehaviour b in tree.SelectMany(x => x.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                Send(b, "OnDestroy");
            foreach (GameObject x in tree)
            {
                x.destroyed = true;
                GameObject.scene.Remove(x);
            }
            g.transform.parent = null;
        }

        /// <summary>
        /// Calls a script's message method (Awake, Start, Update, ...) by name, as the engine does,
        /// whatever its access.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, flags, null, System.Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
