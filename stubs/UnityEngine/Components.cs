// Stand-in for the Unity engine's components that the scripts touch (renderers, text meshes,
// colliders, audio, the animator) and for UnityEngine.UI and UnityEngine.EventSystems. They hold
// their state and draw or sound nothing; animator controllers are engine assets, so the animator's
// state is the one the host sets with Play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A box around the object's position: size across, center as an offset.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 point)
        {
            var c = transform.position + center;
            return Math.Abs(point.x - c.x) <= size.x / 2 && Math.Abs(point.y - c.y) <= size.y / 2;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play sets isPlaying at once with no clip at all, unlike Unity, where a source without a
        /// clip does not play.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>
        /// Only the exact string given to Play matches here, unlike Unity, whose IsName also
        /// accepts the layer-qualified name.
        /// </summary>
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private string state = string.Empty;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// layerIndex is ignored, so every layer reports the one state set by Play.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

        internal override Component CloneFor(GameObject go)
        {
            var copy = (Animator)base.CloneFor(go);
            copy.bools = new Dictionary<string, bool>(bools);
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; }
    }

    public class Image : Behaviour
    {
        public Color color { get; set; }
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour { }

    public class ScrollRect : Behaviour
    {
        public bool vertical { get; set; } = true;
    }

    public class InputField : Behaviour
    {
        public class SubmitEvent
        {
            private readonly List<Action<string>> listeners = new List<Action<string>>();
            public void AddListener(Action<string> call) { listeners.Add(call); }
            /// <summary>The host's end of an edit.</summary>
            public void Invoke(string text) { foreach (var l in listeners.ToArray()) l(text); }
        }

        private string typed;

        /// <summary>The text typed or set; it shows in textComponent, the Text linked to the field.</summary>
        public string text
        {
            get { return typed; }
            set
            {
                typed = value;
                if (textComponent != null) textComponent.text = value;
            }
        }
        public Text textComponent { get; set; }
        public SubmitEvent onEndEdit { get; private set; } = new SubmitEvent();

        internal override Component CloneFor(GameObject go)
        {
            var copy = (InputField)base.CloneFor(go);
            copy.onEndEdit = new SubmitEvent();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
