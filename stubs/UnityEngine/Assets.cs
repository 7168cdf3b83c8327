// Stand-in for the engine (UnityEngine): saved preferences, resources, and blank media that keep their state
// (no sound, picture or animation is produced; a texture holds only the pixels set on it; clips the art lacks
// are blank ones of length 0).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Kept in the file that `path` names (a setting), so values last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        public static string path;
        static Dictionary<string, object> s_values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, object>();
                    if (path != null && File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] f = line.Split('\t');
                            string value = Uri.UnescapeDataString(f[2]);
                            s_values[Uri.UnescapeDataString(f[0])] = f[1] == "i" ? int.Parse(value) : value;
                        }
                }
                return s_values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once; Unity keeps changes in memory and writes them
        /// on PlayerPrefs.Save or at quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            if (path != null)
                File.WriteAllLines(path, s_values.Select(kv =>
                    Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(kv.Value.ToString())));
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key) => GetString(key, string.Empty);
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Resources
    {
        /// <summary>What the host registered under the path, else the text asset Resources/path.txt beside the game.</summary>
        public static Object Load(string path)
        {
            if (Engine.s_resources.TryGetValue(path, out Object asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }

        /// <summary>Art that no file holds comes back as a blank placeholder of the asked type.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Unity returns null for a missing asset where this returns the blank, so a null check
            // after Load never fires here.
            if (Load(path) is T found)
                return found;
            T blank = (T)Activator.CreateInstance(typeof(T));
            blank.name = path;
            return blank;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        /// <summary>
        /// Play sets isPlaying and nothing ever clears it, since no clip runs out; in Unity it
        /// turns false when the clip ends. PlayOneShot does nothing at all.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class AnimationState
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        float m_started;

        /// <summary>The clip last played ("" for the default clip).</summary>
        public string lastPlayed;

        public AnimationState this[string name]
        {
            get
            {
                if (!m_states.TryGetValue(name, out AnimationState state))
                    m_states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool Play() => Play(string.Empty);

        /// <summary>
        /// Returns true even for a clip the object lacks, where Unity returns false; the clip then
        /// counts as playing only for its state's length, 0 unless set, so IsPlaying turns false at
        /// once.
        /// </summary>
        public bool Play(string name)
        {
            lastPlayed = name;
            m_started = Time.time;
            return true;
        }

        public void Stop() => lastPlayed = null;

        public void Stop(string name)
        {
            if (lastPlayed == name)
                lastPlayed = null;
        }

        public bool IsPlaying(string name) => lastPlayed == name && Time.time - m_started < this[name].length;
        public bool isPlaying => lastPlayed != null && IsPlaying(lastPlayed);
    }

    public class ParticleSystem : Component
    {
        float m_started = float.NegativeInfinity;

        /// <summary>A blank effect plays for a second, then stops by itself.</summary>
        public bool isPlaying => Time.time - m_started < 1f;

        public void Play() => m_started = Time.time;
        public void Stop() => m_started = float.NegativeInfinity;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Behaviour
    {
        Material m_material;

        public bool receiveShadows = true;
        public Material material => m_material ??= new Material();
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
        RGB24 = 3,
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;

        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>
        /// ReadPixels copies nothing from the screen, unlike Unity, so the texture keeps its blank
        /// or earlier pixels; Apply does nothing either.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        // The old pixels are not kept: the resized texture starts blank.
        public bool Resize(int newWidth, int newHeight)
        {
            width = newWidth;
            height = newHeight;
            m_pixels = new Color[width * height];
            return true;
        }

        public Color GetPixel(int x, int y) =>
            m_pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

        public void SetPixels(Color[] colors) => m_pixels = (Color[])colors.Clone();

        // Blends the four pixels around (u, v), in 0..1 across the texture; edges are clamped.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            Color bottom = Mix(GetPixel(x0, y0), GetPixel(x0 + 1, y0), x - x0);
            Color top = Mix(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), x - x0);
            return Mix(bottom, top, y - y0);
        }

        static Color Mix(Color a, Color b, float t) =>
            new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// The rect and pivot are ignored: the sprite keeps only the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public enum LightShadows
    {
        None,
        Hard,
    }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    /// <summary>Reads a URL's file from the folder that stands in for the web (root/HOST/PATH); a URL with no file
    /// there answers with an error, as an unreachable server does.</summary>
    public class WWW
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "web");
        readonly byte[] m_bytes;

        /// <summary>
        /// The file is read during construction, so the result is ready at once; Unity's WWW
        /// downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            string file = Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                ? Path.Combine(root, uri.Host, uri.AbsolutePath.TrimStart('/')) : null;
            if (file != null && File.Exists(file) && Application.internetReachability != NetworkReachability.NotReachable)
                m_bytes = File.ReadAllBytes(file);
            else
                error = "Cannot connect to destination host";
        }

        public string error { get; }
        public string text => m_bytes == null ? string.Empty : Encoding.UTF8.GetString(m_bytes);

        public Texture2D texture
        {
            get
            {
                // The size comes from a PNG header; the pixels are not decoded.
                bool png = m_bytes != null && m_bytes.Length >= 24 && m_bytes[1] == 'P' && m_bytes[2] == 'N' && m_bytes[3] == 'G';
                return png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D();
            }
        }

        int BigEndian(int at) => m_bytes[at] << 24 | m_bytes[at + 1] << 16 | m_bytes[at + 2] << 8 | m_bytes[at + 3];
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction m_calls;

        public void AddListener(UnityAction call) => m_calls += call;
        public void Invoke() => m_calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
