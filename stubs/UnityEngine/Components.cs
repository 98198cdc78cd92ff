// A stand-in for the Unity engine: the animator, sprites, camera and UI parts that src/ uses.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1, Bool = 4, Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
    }

    /// <summary>
    /// No clips play; it keeps the parameters that the host declares, as the controller asset would.
    /// </summary>
    public class Animator : Behaviour
    {
        private List<AnimatorControllerParameter> parameters = new List<AnimatorControllerParameter>();
        private Dictionary<string, float> values = new Dictionary<string, float>();

        public float speed = 1f;

        public void AddParameter(string name, AnimatorControllerParameterType type)
        {
            parameters.Add(new AnimatorControllerParameter { name = name, type = type });
            values[name] = 0;
        }

        public int parameterCount
        {
            get { return parameters.Count; }
        }

        public AnimatorControllerParameter GetParameter(int index)
        {
            return parameters[index];
        }

        private void Set(string name, float value)
        {
            // A name that was never declared is dropped silently here, where Unity logs a warning.
            if (values.ContainsKey(name))
            {
                values[name] = value;
            }
        }

        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetBool(string name, bool value) { Set(name, value ? 1 : 0); }
        /// <summary>
        /// Unlike Unity, where a trigger resets once a transition uses it, a trigger set here stays
        /// at 1.
        /// </summary>
        public void SetTrigger(string name) { Set(name, 1); }
        public float GetFloat(string name) { return values.TryGetValue(name, out float v) ? v : 0; }
        public bool GetBool(string name) { return GetFloat(name) != 0; }

        internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
        {
            base.CopyFrom(source, map);
            foreach (AnimatorControllerParameter p in ((Animator)source).parameters)
            {
                AddParameter(p.name, p.type);
            }
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return World.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
