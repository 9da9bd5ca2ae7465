// Stand-in for Unity's built-in components and assets. Rendering holds data only (nothing is
// drawn), audio keeps play state and time (nothing is heard), animation advances clip time and
// sends clip events, physics tests boxes around transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // ---- Rendering (data only) ---------------------------------------------------------------

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        Color[] pixels, shown;   // shown: what the screen draws, the pixels as the last Apply sent them
        public TextureFormat format = TextureFormat.RGBA32;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
            shown = pixels.ToArray();
        }
        // Placeholder art: the size from the PNG header, blank pixels.
        internal static Texture2D FromPng(string name, byte[] png)
        {
            int w = png.Length >= 24 ? png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19] : 1;
            int h = png.Length >= 24 ? png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] : 1;
            return new Texture2D(w, h) { name = name };
        }
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        /// <summary>
        /// The mip level is ignored in this stub and the full-size pixels are returned, whereas
        /// Unity returns the pixels of the requested mip level.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
        public void Apply() { shown = pixels.ToArray(); }
        public void Apply(bool updateMipmaps) { Apply(); }
        /// <summary>Stand-in only: a pixel as the screen draws it.</summary>
        public Color GetShownPixel(int x, int y) { return shown[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        internal override Object CloneAsset()
        {
            Texture2D t = (Texture2D)base.CloneAsset();
            t.pixels = (Color[])pixels.Clone();
            return t;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public int renderQueue;
        public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            floats = new Dictionary<string, float>(source.floats);
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string property, Color c) { colors[property] = c; }
        public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
        public void SetTexture(string property, Texture t) { textures[property] = t; }
        public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
        public void SetFloat(string property, float v) { floats[property] = v; }
        public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
        /// <summary>
        /// Offsets for any property other than _MainTex are dropped in this stub, whereas Unity
        /// stores an offset for each texture property.
        /// </summary>
        public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
        internal override Object CloneAsset() { return new Material(this); }
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        public bool enabled = true;
        public bool castShadows, receiveShadows;
        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
        // As in Unity, the first read makes this renderer's own copy of its shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared == null ? new Material((Shader)null) : new Material(shared);
                    instanced = true;
                }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
        /// <summary>
        /// Only one material slot is kept in this stub, so the getter returns one element and the
        /// setter keeps only the first; a Unity renderer holds one material per slot.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
        public Material[] sharedMaterials { get { return new[] { shared }; } set { shared = value.Length > 0 ? value[0] : null; } }
        /// <summary>
        /// This stub only checks the enabled flag and whether the object is active, whereas Unity
        /// reports whether any camera actually renders the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        internal override void OnCloned(Component source) { instanced = false; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public bool useWorldSpace = true;
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        internal override void OnCloned(Component source) { base.OnCloned(source); positions = (Vector3[])positions.Clone(); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];
        public int vertexCount { get { return vertices.Length; } }
        /// <summary>
        /// Both recalculation methods do nothing in this stub, so normals and bounds stay as set,
        /// whereas Unity computes them from the vertices and triangles.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public void MarkDynamic() { }
        /// <summary>
        /// Only vertices and triangles are emptied in this stub, and normals, uv and colors stay,
        /// whereas Unity's Clear empties all vertex data.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
        internal override Object CloneAsset()
        {
            Mesh m = (Mesh)base.CloneAsset();
            m.vertices = (Vector3[])vertices.Clone(); m.normals = (Vector3[])normals.Clone();
            m.uv = (Vector2[])uv.Clone(); m.triangles = (int[])triangles.Clone();
            return m;
        }
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        bool instanced;
        public Mesh sharedMesh { get { return shared; } set { shared = value; instanced = false; } }
        // As in Unity, the first read makes this filter's own copy of its shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!instanced) { shared = shared == null ? new Mesh() : (Mesh)shared.CloneAsset(); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
        internal override void OnCloned(Component source) { instanced = false; }
    }

    public class ParticleEmitter : Component
    {
        readonly List<float> lives = new List<float>();
        public bool enabled = true;
        public bool emit = true;
        public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 1, maxEnergy = 1, minEmission = 10, maxEmission = 10;
        float carry;
        public int particleCount { get { return lives.Count; } }
        public void Emit() { Emit(Mathf.RoundToInt((minEmission + maxEmission) / 2)); }
        public void Emit(int count) { for (int i = 0; i < count; i++) lives.Add(Random.Range(minEnergy, maxEnergy)); }
        public void ClearParticles() { lives.Clear(); }
        internal override void Tick(float dt)
        {
            if (!enabled) return;
            for (int i = lives.Count - 1; i >= 0; i--) if ((lives[i] -= dt) <= 0) lives.RemoveAt(i);
            if (!emit) return;
            carry += (minEmission + maxEmission) / 2 * dt;
            int n = (int)carry;
            carry -= n;
            Emit(n);
        }
        internal override void OnCloned(Component source) { lives.Clear(); }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    // ---- Camera -------------------------------------------------------------------------------

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public bool orthographic;
        public float orthographicSize = 5;
        public Color backgroundColor;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public static Camera[] allCameras { get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float x = 2 * p.x / Screen.width - 1, y = 2 * p.y / Screen.height - 1;
            Transform t = transform;
            if (orthographic)
                return new Ray(t.position + t.right * (x * orthographicSize * aspect) + t.up * (y * orthographicSize), t.forward);
            float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(t.position, t.rotation * new Vector3(x * h * aspect, y * h, 1));
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float x, y;
            if (orthographic) { x = l.x / (orthographicSize * aspect); y = l.y / orthographicSize; }
            else
            {
                float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                x = l.x / (l.z * h * aspect); y = l.y / (l.z * h);
            }
            return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Ray r = ScreenPointToRay(p);
            if (orthographic) return r.origin + r.direction * p.z;
            float cos = Vector3.Dot(r.direction, transform.forward);
            return r.origin + r.direction * (p.z / cos);
        }
    }

    // ---- Audio (nothing is heard) --------------------------------------------------------------

    public class AudioClip : Object
    {
        float seconds;
        public int frequency = 44100, channels = 1, samples;
        public float length { get { return seconds; } set { seconds = value; } }
        // Reads the clip's length from a WAV header (placeholder sounds are silent WAV files).
        internal static AudioClip FromWav(string name, byte[] wav)
        {
            AudioClip c = new AudioClip { name = name };
            int pos = 12;
            int rate = 44100, ch = 1, bits = 16;
            while (pos + 8 <= wav.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
                int size = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt ") { ch = BitConverter.ToInt16(wav, pos + 10); rate = BitConverter.ToInt32(wav, pos + 12); bits = BitConverter.ToInt16(wav, pos + 22); }
                if (id == "data")
                {
                    c.samples = size / Math.Max(1, ch * bits / 8);
                    break;
                }
                pos += 8 + size + (size & 1);
            }
            c.frequency = rate; c.channels = ch;
            c.seconds = (float)c.samples / rate;
            return c;
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500, panLevel = 1;
        public bool loop, mute, playOnAwake = true, ignoreListenerPause, bypassEffects;
        public int priority = 128;
        bool playing, paused;
        public float time;
        /// <summary>Clips started by PlayOneShot that are still sounding (name, seconds left).</summary>
        public readonly List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

        public bool isPlaying { get { return playing && !paused; } }
        internal override void BuiltinMessage(string name) { if (name == "OnEnable" && playOnAwake && clip != null) Play(); }
        public void Play()
        {
            if (paused && playing) { paused = false; return; }
            if (clip == null) return;
            playing = true; paused = false; time = 0;
        }
        /// <summary>
        /// The delay is ignored in this stub and the clip starts at once, whereas Unity starts
        /// playback after the given number of samples.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; paused = false; time = 0; }
        public void Pause() { if (playing) paused = true; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
        /// <summary>
        /// The volume scale is ignored in this stub, since only the clip and its length are
        /// recorded, whereas Unity scales the one-shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) oneShots.Add(new KeyValuePair<AudioClip, float>(c, c.length)); }
        internal override void Tick(float dt)
        {
            if (AudioListener.pause && !ignoreListenerPause) return;
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                float left = oneShots[i].Value - dt * pitch;
                if (left <= 0) oneShots.RemoveAt(i); else oneShots[i] = new KeyValuePair<AudioClip, float>(oneShots[i].Key, left);
            }
            if (!playing || paused || clip == null) return;
            time += dt * pitch;
            if (time >= clip.length)
            {
                if (loop && clip.length > 0) time %= clip.length;
                else { playing = false; time = 0; }
            }
        }
        internal override void OnCloned(Component source) { playing = paused = false; time = 0; oneShots.Clear(); }
    }

    // ---- Animation -----------------------------------------------------------------------------

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend, Additive }

    public sealed class AnimationEvent
    {
        public string functionName = "";
        public float time;
        public float floatParameter;
        public int intParameter;
        public string stringParameter = "";
        public Object objectReferenceParameter;
        public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
    }

    /// <summary>A clip: its name, length, wrap mode and events (as the animation asset would hold them).</summary>
    public class AnimationClip : Object
    {
        float seconds = 1;
        public WrapMode wrapMode;
        public float frameRate = 30;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; seconds = length; }
        public float length { get { return seconds; } set { seconds = value; } }
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    public class AnimationState
    {
        internal Animation owner;
        public AnimationClip clip;
        public string name;
        public float time, speed = 1, weight = 1;
        public int layer;
        public bool enabled;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
        public GameObject gameObject { get { return owner.gameObject; } }
        internal WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true, animatePhysics;
        public WrapMode wrapMode;

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        public void AddClip(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { owner = this, clip = c, name = name });
            if (clip == null) clip = c;
        }
        /// <summary>Adds a clip under its own name and makes it the default if there is none.</summary>
        public AnimationClip AddClip(AnimationClip c) { AddClip(c, c.name); return c; }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }

        // As in Unity, the default clip plays each time the object is switched on.
        internal override void BuiltinMessage(string name)
        {
            if (name == "Awake" && clip != null && this[clip.name] == null) AddClip(clip, clip.name);
            if (name == "OnEnable" && playAutomatically && clip != null) Play(clip.name);
        }

        public bool isPlaying { get { return states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// The mode is ignored in this stub, so the default clip stops only states on its own
        /// layer, even for StopAll.
        /// </summary>
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            if (s == null)
            {
                Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
            if (!s.enabled) s.time = s.speed < 0 ? s.length : 0;
            s.enabled = true;
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        /// <summary>
        /// The fade length is ignored in this stub, and the switch is immediate as with Play,
        /// whereas Unity fades weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
        /// <summary>
        /// This stub plays the clip outright and so stops the other states on its layer, whereas
        /// Unity's Blend only moves the state's weight and leaves the others playing.
        /// </summary>
        public void Blend(string name) { Play(name); }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
        /// <summary>
        /// This stub does nothing here, whereas Unity applies the current state of every animation
        /// to the object at once.
        /// </summary>
        public void Sample() { }

        internal override void Tick(float dt)
        {
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.enabled || destroyed) continue;
                float from = s.time, to = s.time + dt * s.speed, len = s.length;
                WrapMode wrap = s.Wrap;
                bool looping = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
                FireEvents(s, from, looping ? to : Math.Min(to, len), len, looping);
                if (destroyed || !s.enabled) continue;
                if (looping) s.time = len > 0 ? to % len : 0;
                else if (to >= len && s.speed >= 0 || to <= 0 && s.speed < 0)
                {
                    if (wrap == WrapMode.ClampForever) s.time = len;
                    else { s.enabled = false; s.time = 0; }
                }
                else s.time = to;
            }
        }

        void FireEvents(AnimationState s, float from, float to, float len, bool looping)
        {
            if (s.clip.events.Count == 0 || to == from) return;
            if (s.speed < 0) { foreach (AnimationEvent e in s.clip.events) if (e.time < from && e.time >= to) Engine.SendEvent(gameObject, e); return; }
            for (float start = 0; start <= to; start += len)
            {
                foreach (AnimationEvent e in s.clip.events.OrderBy(e => e.time))
                {
                    float t = start + e.time;
                    if ((t > from || t == 0 && from == 0) && t <= to) Engine.SendEvent(gameObject, e);
                    if (destroyed || !s.enabled) return;
                }
                if (!looping || len <= 0) break;
            }
        }

        internal override void OnCloned(Component source)
        {
            List<AnimationState> copy = new List<AnimationState>();
            foreach (AnimationState s in states)
                copy.Add(new AnimationState { owner = this, clip = s.clip, name = s.name, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode });
            states = copy;
        }
    }

    // ---- Physics -------------------------------------------------------------------------------

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size / 2; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
        public bool Contains(Vector3 p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z; }
    }

    /// <summary>A box around its transform: center and size scaled by the transform's scale.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        protected virtual Vector3 LocalSize { get { return Vector3.one; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), size);
            }
        }
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        protected override Vector3 LocalSize { get { return size; } }
    }
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// In this stub the sphere is tested as the box around it, whereas Unity tests a true
        /// sphere, so corner hits count here that miss in Unity.
        /// </summary>
        protected override Vector3 LocalSize { get { return Vector3.one * (radius * 2); } }
    }
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        protected override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }
    }
    /// <summary>
    /// This stub has no mesh, so the collider is a unit box scaled by the transform, whereas Unity
    /// tests against the assigned mesh's shape.
    /// </summary>
    public class MeshCollider : Collider { }
    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        protected override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }
        /// <summary>
        /// This always gives true in this stub, whereas Unity reports whether the last Move touched
        /// something below.
        /// </summary>
        public bool isGrounded { get { return true; } }
        /// <summary>
        /// This stub moves straight through any collider and always reports no contact, whereas
        /// Unity stops the motion at colliders and returns which sides were touched.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
        /// <summary>
        /// This stub moves by the full speed, including its vertical part, whereas Unity ignores
        /// the y of the speed and applies gravity itself.
        /// </summary>
        public bool SimpleMove(Vector3 speed) { transform.position += speed * Time.deltaTime; return true; }
    }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>
    /// Nothing is simulated in this stub, so velocity and gravity never move the object, whereas
    /// Unity integrates both each physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        // Where the hit lies across the box's width and height (0..1).
        public Vector2 textureCoord
        {
            get
            {
                if (collider == null) return Vector2.zero;
                Bounds b = collider.bounds;
                return new Vector2(b.size.x > 0 ? Mathf.Clamp01((point.x - b.min.x) / b.size.x) : 0, b.size.y > 0 ? Mathf.Clamp01((point.y - b.min.y) / b.size.y) : 0);
            }
        }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        /// <summary>
        /// This stub gives the layer's number as text, whereas Unity returns the name set for the
        /// layer, or an empty string for an unnamed one.
        /// </summary>
        public static string LayerToName(int layer) { return layer.ToString(); }
        /// <summary>
        /// This stub only accepts a number written as text, whereas Unity looks up the layer's
        /// configured name.
        /// </summary>
        public static int NameToLayer(string name) { int v; return int.TryParse(name, out v) ? v : -1; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        static readonly HashSet<int> ignored = new HashSet<int>();
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset() { ignored.Clear(); touching.Clear(); }
        public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
        public static void IgnoreLayerCollision(int a, int b, bool ignore)
        {
            int k = Math.Min(a, b) * 32 + Math.Max(a, b);
            if (ignore) ignored.Add(k); else ignored.Remove(k);
        }
        public static bool GetIgnoreLayerCollision(int a, int b) { return ignored.Contains(Math.Min(a, b) * 32 + Math.Max(a, b)); }

        static IEnumerable<Collider> Colliders()
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider && ((Collider)c).enabled && !c.destroyed) yield return (Collider)c;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            float best = distance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d;
                // The normal is never set in this stub. A ray starting inside a box also hits that
                // box at distance 0, whereas Unity does not report colliders that contain the
                // ray's origin.
                if (Intersect(ray, c.bounds, out d) && d <= best) { best = d; found = true; hit.collider = c; hit.distance = d; hit.point = ray.GetPoint(d); }
            }
            return found;
        }

        static bool Intersect(Ray r, Bounds b, out float distance)
        {
            float tmin = 0, tmax = float.MaxValue;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = r.origin[i], d = r.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }

        // Sends OnTriggerEnter/OnTriggerExit to both objects when a trigger starts or stops overlapping another collider.
        internal static void Contacts()
        {
            // This stub sends no OnTriggerStay and no collision messages, whereas Unity sends
            // OnTriggerStay each step while a pair overlaps and OnCollision messages for
            // non-trigger contacts.
            List<Collider> all = Colliders().ToList();
            Bounds[] box = all.Select(c => c.bounds).ToArray();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // In this stub a pair counts without a Rigidbody on either side, whereas Unity
                    // raises trigger messages only when at least one of the two has a Rigidbody or
                    // CharacterController.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (box[i].Intersects(box[j])) now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            foreach (KeyValuePair<Collider, Collider> p in now)
                if (!touching.Contains(p))
                {
                    if (!p.Key.destroyed && !p.Value.destroyed) p.Key.gameObject.SendMessage("OnTriggerEnter", p.Value, SendMessageOptions.DontRequireReceiver);
                    if (!p.Key.destroyed && !p.Value.destroyed) p.Value.gameObject.SendMessage("OnTriggerEnter", p.Key, SendMessageOptions.DontRequireReceiver);
                }
            foreach (KeyValuePair<Collider, Collider> p in touching)
                if (!now.Contains(p) && !p.Key.destroyed && !p.Value.destroyed)
                {
                    p.Key.gameObject.SendMessage("OnTriggerExit", p.Value, SendMessageOptions.DontRequireReceiver);
                    p.Value.gameObject.SendMessage("OnTriggerExit", p.Key, SendMessageOptions.DontRequireReceiver);
                }
            touching = now;
        }
    }
}
