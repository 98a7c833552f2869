// Stand-in for the smaller parts of UnityEngine: Debug, Application, PlayerPrefs (kept in a file), Resources (read from
// the Resources folder beside the program), Camera, CanvasGroup, the plain rendering types, the Android bridge and the
// attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[log] " + message);
        public static void LogWarning(object message) => Engine.Print("[warning] " + message);
        public static void LogError(object message) => Engine.Print("[error] " + message);

        /// <summary>
        /// Draws nothing here; in Unity the line shows in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public enum SystemLanguage
    {
        English,
        Russian,
        Unknown
    }

    public static class Application
    {
        /// <summary>
        /// Follows the machine's UI culture.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                while (!c.IsNeutralCulture && !Equals(c.Parent, CultureInfo.InvariantCulture))
                {
                    c = c.Parent;
                }
                // The stub's enum has three members, so any other language reads as Unknown, where
                // Unity's enum names many more languages.
                return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            Engine.Print("[app] quit");
            Engine.QuitRequested = true;
        }
    }

    /// <summary>
    /// Kept in a file so that a later run sees what an earlier one saved. UNITY_PLAYERPREFS names the file.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        private static string Get(string key, string kind)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(2) : null;
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Each write goes to disk at once here; Unity writes PlayerPrefs to disk on quit or on
            // an explicit Save.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i:");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, "f:");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads Resources/path.* beside the program; null when there is no such file.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string file = Directory.Exists(Path.GetDirectoryName(full))
                ? Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*").FirstOrDefault()
                : null;
            if (file == null)
            {
                return null;
            }
            // Any type but AudioClip is built as a TextAsset, so loading a Sprite or another type
            // gives null through the cast below, where Unity loads that asset.
            Object asset = typeof(T) == typeof(AudioClip)
                ? new AudioClip()
                : new TextAsset { text = File.ReadAllText(file) };
            asset.name = Path.GetFileName(full);
            return asset as T;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Engine.Components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed numbers whatever the window; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public static Texture2D whiteTexture { get; } = new Texture2D { name = "white" };
    }

    public enum RenderTextureFormat
    {
        Default
    }

    public class RenderTexture : Texture
    {
        public RenderTextureFormat format;

        public static RenderTexture GetTemporary(int width, int height, int depth = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            // Width, height and depth are ignored here; Unity allocates a texture of that size.
            return new RenderTexture { format = format };
        }

        public static void ReleaseTemporary(RenderTexture texture)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    /// <summary>
    /// Keeps what is set on it.
    /// </summary>
    public class Material : Object
    {
        public readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public void SetFloat(int id, float value) => values[id] = value;
        public void SetTexture(int id, Texture value) => values[id] = value;
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing here; Unity renders the source into the destination, through the material
        /// when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }

    /// <summary>
    /// The Android bridge: prints the call it would make on Android and does nothing else.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        private readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Engine.Print("[android] " + _className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose()
        {
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    /// <summary>
    /// Lower orders get Awake first during a scene load.
    /// </summary>
    public class DefaultExecutionOrder : Attribute
    {
        public int order { get; }

        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }
    }
}
