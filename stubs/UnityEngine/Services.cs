// A stand-in for the Unity engine: time, input fed by the host, scene loading, logging and sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime
        {
            get { return Engine.step; }
        }

        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None, Space, Alpha1, LeftArrow, RightArrow, UpArrow, DownArrow, LeftControl, LeftAlt
    }

    /// <summary>
    /// The host says which keys are held for the coming frames; Fire1 is left control and Fire2
    /// left alt, as in the engine's default input settings.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static void SetKeys(params KeyCode[] keys)
        {
            held = new HashSet<KeyCode>(keys);
        }

        internal static void EndFrame()
        {
            before = new HashSet<KeyCode>(held);
        }

        public static float GetAxisRaw(string axis)
        {
            KeyCode plus = axis == "Horizontal" ? KeyCode.RightArrow : KeyCode.UpArrow;
            KeyCode minus = axis == "Horizontal" ? KeyCode.LeftArrow : KeyCode.DownArrow;
            return (held.Contains(plus) ? 1f : 0f) - (held.Contains(minus) ? 1f : 0f);
        }

        public static float GetAxis(string axis)
        {
            return GetAxisRaw(axis);
        }

        private static KeyCode Button(string name)
        {
            return name == "Fire1" ? KeyCode.LeftControl : name == "Fire2" ? KeyCode.LeftAlt : KeyCode.None;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        public static bool GetButtonDown(string name)
        {
            return GetKeyDown(Button(name));
        }

        public static bool GetButtonUp(string name)
        {
            return !held.Contains(Button(name)) && before.Contains(Button(name));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// There is no sound device: a played clip is logged by name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("(sound: " + (clip ? clip.name : "none") + ")");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static int active;

        /// <summary>
        /// Host side: the code that builds the scene of a build index.
        /// </summary>
        public static void Register(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        /// <summary>
        /// Called during a frame, the load happens at the end of that frame.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            if (World.inFrame)
            {
                World.pendingScene = buildIndex;
                return;
            }
            active = buildIndex;
            World.Load(builders[buildIndex]);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
    }
}
