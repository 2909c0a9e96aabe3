// Stand-in for the game engine (not the engine itself): textures, materials, renderers, GUI
// elements, sound, particles and animation. Nothing is drawn; the host prints what is shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material("Default");
        [NonSerialized] Material instance;
        public bool enabled = true;
        // The renderer's own copy of its material, made on first use.
        public Material material
        {
            get { return instance ?? (instance = sharedMaterial = new Material(sharedMaterial)); }
            set { instance = sharedMaterial = value; }
        }
    }

    public class ParticleRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class GUIElement : Behaviour
    {
        public virtual Rect GetScreenRect()
        {
            // The part sized by localScale is centred on the position.
            Vector3 p = transform.position, s = transform.localScale;
            return new Rect((p.x - s.x / 2) * Screen.width, (p.y - s.y / 2) * Screen.height, s.x * Screen.width, s.y * Screen.height);
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public override Rect GetScreenRect()
        {
            Rect r = base.GetScreenRect();
            return new Rect(r.x + pixelInset.x, r.y + pixelInset.y, r.width + pixelInset.width, r.height + pixelInset.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Font font;
        public Material material = new Material("Font Material");
    }

    public static class GUI
    {
        // True on the frame the mouse goes down inside rect; GUI rects count y from the top.
        public static bool Button(Rect position, string text)
        {
            Vector3 m = Input.mousePosition;
            // Unity's Button returns true when the mouse is released over the button, not on the
            // press.
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, because no clip ever ends here. In Unity it
        /// turns false when playback finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public Vector3 localVelocity;
        public float minSize = 0.1f, maxSize = 0.1f;
        // How many particles have been emitted so far.
        public int particleCount;
        public void Emit() { Emit(1); }
        /// <summary>
        /// The count only grows. In Unity, particleCount is the number of particles alive now, and
        /// it falls as they expire.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
    }

    public enum AnimationBlendMode { Blend, Additive }

    public class AnimationState
    {
        public string name;
        public float time, speed = 1, length = 1, weight;
        public int layer;
        public bool enabled;
        public AnimationBlendMode blendMode;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // For the host: a clip of the given length, as the editor would attach it.
        public AnimationState AddClip(string clipName, float length)
        {
            return states[clipName] = new AnimationState { name = clipName, length = length };
        }

        public AnimationState this[string clipName]
        {
            get { return states.TryGetValue(clipName, out AnimationState s) ? s : null; }
        }

        // The clips playing now.
        public IEnumerable<AnimationState> Playing { get { return states.Values.Where(s => s.enabled); } }

        public bool Play(string clipName)
        {
            AnimationState s = this[clipName];
            if (s == null) return false;
            foreach (AnimationState o in states.Values) if (o.layer == s.layer && o != s) o.enabled = false;
            s.enabled = true; s.weight = 1; s.time = 0;
            return true;
        }

        public void CrossFade(string clipName) { CrossFade(clipName, 0.3f); }
        public void CrossFade(string clipName, float fadeLength)
        {
            AnimationState s = this[clipName];
            if (s == null) return;
            // Other clips on the layer stop at once and fadeLength is ignored. Unity fades them
            // out over that time.
            foreach (AnimationState o in states.Values) if (o.layer == s.layer && o != s) o.enabled = false;
            s.enabled = true; s.weight = 1;
        }

        public void Blend(string clipName) { Blend(clipName, 1, 0.3f); }
        public void Blend(string clipName, float targetWeight) { Blend(clipName, targetWeight, 0.3f); }
        public void Blend(string clipName, float targetWeight, float fadeLength)
        {
            AnimationState s = this[clipName];
            if (s == null) return;
            s.enabled = targetWeight > 0; s.weight = targetWeight;
        }

        public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
        public void Stop(string clipName) { AnimationState s = this[clipName]; if (s != null) { s.enabled = false; s.time = 0; } }
        /// <summary>
        /// This does nothing here. Unity's Sample applies the current animation state to the object
        /// at once.
        /// </summary>
        public void Sample() { }

        internal void Advance()
        {
            foreach (AnimationState s in states.Values)
                if (s.enabled) s.time += s.speed * Time.deltaTime;
        }

        internal override void OnCloned()
        {
            Dictionary<string, AnimationState> own = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> p in states)
                own[p.Key] = (AnimationState)p.Value.GetType().GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(p.Value, null);
            states = own;
        }
    }
}
