// Stand-in for the Unity engine (UnityEngine): cameras (they map screen, viewport and world points as Unity's do), renderers, particles, animators, audio, colliders and assets (materials, textures, clips); they hold their values and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        // As Unity maps them: the camera looks along its forward over the whole screen; the view is orthographicSize high
        // (half) each side of its centre, or as the field of view opens at a point's depth, and as wide as the screen's aspect.
        float Half(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = Half(position.z);
            return transform.position + transform.rotation * new Vector3((position.x * 2 - 1) * h * Screen.width / Screen.height, (position.y * 2 - 1) * h, position.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = Half(v.z);
            return new Vector3((v.x / (h * Screen.width / Screen.height) + 1) / 2, (v.y / h + 1) / 2, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        public Vector3 WorldToScreenPoint(Vector3 position) => Vector3.Scale(WorldToViewportPoint(position), new Vector3(Screen.width, Screen.height, 1));
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
            return new Ray(near, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - near);
        }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
        /// <summary>
        /// Reads and writes the same material as material, and material hands out the stored one
        /// itself rather than a copy; in Unity, material gives the renderer its own copy and only
        /// sharedMaterial is the shared asset.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] positions) { if (positions.Length > points.Length) positionCount = positions.Length; positions.CopyTo(points, 0); }
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public int maxParticles { get; set; } = 1000;
        public int particleCount { get; private set; }
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; if (withChildren) ForChildren(p => p.playing = true); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; particleCount = 0; if (withChildren) ForChildren(p => { p.playing = false; p.particleCount = 0; }); }
        /// <summary>
        /// Only adds to a count capped at maxParticles, and nothing simulates or ages particles, so
        /// the count drops only when Stop empties it; in Unity, particles die at the end of their
        /// lifetime.
        /// </summary>
        public void Emit(int count) => particleCount = Math.Min(maxParticles, particleCount + count);
        void ForChildren(Action<ParticleSystem> a) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p); }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state == name || (state != null && state.EndsWith("." + name));
    }

    // Keeps parameters and the last state played; a state lasts one second.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;
        float stateStart;
        public bool applyRootMotion { get; set; }
        public float speed { get; set; } = 1;
        public void Play(string stateName) => Play(stateName, -1, 0);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0);
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateStart = Time.time - normalizedTime; }
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0);
        public void Play(int stateNameHash, int layer, float normalizedTime = 0) => Play(hashes.TryGetValue(stateNameHash, out string n) ? n : stateNameHash.ToString(), layer, normalizedTime);
        static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
        /// <summary>
        /// The hash is string.GetHashCode, which .NET may vary from one process to the next, and
        /// the name is remembered so that Play by hash can find it; Unity's hash is fixed for a
        /// given name.
        /// </summary>
        public static int StringToHash(string name) { int h = name.GetHashCode(); lock (hashes) hashes[h] = name; return h; }
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void Update(float deltaTime) { }
        /// <summary>
        /// normalizedTime here is the seconds since Play plus the starting offset, and speed is
        /// ignored; for example, Play("Run", -1, 0.5f) at time 2 reads 1.5 at time 3, while Unity
        /// also applies speed.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = state, length = 1, normalizedTime = Time.time - stateStart };
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1;
    }

    // Plays for the clip's length (or until Stop when looping).
    public class AudioSource : Behaviour
    {
        bool playing;
        float started;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool isPlaying => playing && (loop || Time.time - started < (clip ? clip.length : 0));
        public void Play() { playing = true; started = Time.time; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); }
        internal Material() { }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => props.TryGetValue("_MainTex", out object t) ? (Texture)t : null; set => props["_MainTex"] = value; }
        public int renderQueue { get; set; } = -1;
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetInt(string name, int value) => props[name] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public Vector4 GetVector(string name) => props.TryGetValue(name, out object v) && v is Vector4 c ? c : Vector4.zero;
        public void SetTexture(string name, Texture value) => props[name] = value;
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    // Holds its pixels; LoadImage keeps the encoded bytes (no decoding).
    public class Texture2D : Texture
    {
        Color[] pixels;
        byte[] encoded;
        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            base.width = width; base.height = height; format = textureFormat;
            pixels = new Color[Math.Max(0, width * height)];
        }
        public TextureFormat format { get; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear;
        /// <summary>
        /// Takes the nearest lower pixel with no blending: u 0.6 on a width of 2 gives x = (int)0.6
        /// = 0. Unity interpolates between the four nearest pixels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(Mathf.Clamp01(u) * (width - 1)), (int)(Mathf.Clamp01(v) * (height - 1)));
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
        public bool LoadImage(byte[] data) { encoded = data; return data != null && data.Length > 0; }
        public byte[] EncodeToJPG() => encoded ?? new byte[0];
        public byte[] EncodeToJPG(int quality) => EncodeToJPG();
        public byte[] EncodeToPNG() => encoded ?? new byte[0];
    }
}
