// A stand-in for the Unity engine: the frame loop, messages, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Host side: runs the loaded scene one frame at a time, at a fixed step. SceneManager loads it.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;

        public static void Frame()
        {
            World.Frame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                World.Frame();
            }
        }
    }

    internal static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        internal static bool inFrame;
        internal static int pendingScene = -1;
        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static List<GameObject> SceneObjects()
        {
            return objects.Where(g => g.inScene).ToList();
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        internal static void Load(Action build)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            Physics.contacts.Clear();
            loading = true;
            build();
            loading = false;
            foreach (GameObject root in SceneObjects().Where(g => g.transform.parent == null))
            {
                AwakeHierarchy(root);
            }
        }

        internal static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            // Game time moves by exactly Engine.step, 0.02 s, on every frame here. In Unity, the
            // time between frames follows the real time each frame took.
            Time.now += Engine.step;
            RunStarts();
            // Physics steps exactly once per frame here. Unity runs its fixed physics step zero,
            // one or several times in a frame, depending on elapsed time.
            Physics.Step();
            RunStarts();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }
            RunCoroutines(false);
            RunCoroutines(true);
            DestroyQueued();
            Input.EndFrame();
            inFrame = false;
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                SceneManager.LoadScene(index);
            }
        }

        private static void RunStarts()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Live<MonoBehaviour>().Where(b => !b.started && b.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in waiting)
                {
                    if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (loading || b.awoken || !b.gameObject.inScene || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void AwakeHierarchy(GameObject g)
        {
            if (!g.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                Awake(b);
            }
            for (int i = 0; i < g.transform.childCount; i++)
            {
                AwakeHierarchy(g.transform.GetChild(i).gameObject);
            }
        }

        internal static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneHierarchy(source.transform.GetChild(i).gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Calls a message by name on one behaviour: private ones and those declared on base classes
        /// included, the most derived first.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message);
                }
                methods[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendToObject(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.destroyed && g.activeInHierarchy)
                {
                    Send(b, message, arg);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.routines.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        private static bool Alive(Coroutine c)
        {
            return !c.owner.destroyed && !c.owner.gameObject.destroyed && c.owner.gameObject.activeInHierarchy;
        }

        internal static void StopCoroutines()
        {
            coroutines.RemoveAll(c => !Alive(c));
        }

        private static void Resume(Coroutine c)
        {
            while (c.routines.Count > 0)
            {
                IEnumerator top = c.routines.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutines.Remove(c);
                    return;
                }
                if (!more)
                {
                    c.routines.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    c.routines.Push(nested);
                    continue;
                }
                if (yielded is Coroutine inner)
                {
                    if (inner.done)
                    {
                        continue;
                    }
                    inner.waiter = c;
                }
                c.waitingOn = yielded;
                c.lastFrame = Time.frameCount;
                if (yielded is WaitForSeconds wait)
                {
                    c.resumeAt = Time.now + wait.seconds;
                }
                return;
            }
            c.done = true;
            coroutines.Remove(c);
            Coroutine waiter = c.waiter;
            if (waiter != null && coroutines.Contains(waiter) && Alive(waiter))
            {
                Resume(waiter);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!coroutines.Contains(c))
                {
                    continue;
                }
                if (!Alive(c))
                {
                    coroutines.Remove(c);
                    continue;
                }
                object w = c.waitingOn;
                bool ready = endOfFrame ? w is WaitForEndOfFrame
                    : w is WaitForSeconds ? Time.now >= c.resumeAt - 1e-6 && c.lastFrame < Time.frameCount
                    : !(w is Coroutine) && !(w is WaitForEndOfFrame) && c.lastFrame < Time.frameCount;
                if (ready)
                {
                    Resume(c);
                }
            }
        }

        private static void DestroyQueued()
        {
            List<Object> queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                if (o is GameObject g)
                {
                    DestroyHierarchy(g);
                }
                else if (o is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            StopCoroutines();
        }

        private static void DestroyHierarchy(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            while (g.transform.childCount > 0)
            {
                DestroyHierarchy(g.transform.GetChild(0).gameObject);
            }
            g.transform.SetParent(null, true);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
        }
    }
}
