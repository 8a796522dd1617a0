// Stand-in for the Unity engine (not the engine): the camera, animator, sprite, sound, line and UI
// text components, holding their values; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The Camera on the first active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var o in Engine.objects)
                    if (!o.destroyed && o.activeInHierarchy && o.CompareTag("MainCamera") && o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class Animator : Behaviour
    {
        // Made on first use, so that a copy made by Instantiate gets its own.
        private Dictionary<string, object> parameters;
        public float speed = 1f;
        private Dictionary<string, object> Parameters => parameters ??= new Dictionary<string, object>();
        public void SetTrigger(string name) => Parameters[name] = true;
        public void SetBool(string name, bool value) => Parameters[name] = value;
        public void SetFloat(string name, float value) => Parameters[name] = value;
        public bool GetBool(string name) => Parameters.TryGetValue(name, out var v) && v is bool b && b;
        public float GetFloat(string name) => Parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>There is no sound device: nothing is played.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
