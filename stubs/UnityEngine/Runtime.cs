// Stand-in for the Unity engine's runtime services and built-in components: Debug, Camera, Screen,
// Application, Resources, assets, renderers, particles, audio and WWW. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        private static string dataPath;

        public static int targetFrameRate;

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub, whereas Unity reports the platform the player
            // really runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// A folder under the user's local application data; tests point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get { return dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game"); }
            set { dataPath = value; }
        }

        public static void Quit()
        {
            // Only raises a flag on EngineHost here; Unity closes the running player.
            EngineHost.quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// An orthographic camera looking down the z axis from its position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            // Takes the first Camera found whatever its tag, unlike Unity, which gives the first
            // enabled camera tagged MainCamera.
            get { return Object.FindObjectsOfType<Camera>().Length > 0 ? Object.FindObjectsOfType<Camera>()[0] : null; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (orthographicSize * 2);
            Vector3 eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * pixelsPerUnit, Screen.height / 2f + (position.y - eye.y) * pixelsPerUnit, position.z - eye.z);
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// A TextAsset is read from the Resources folder beside the program; art is not shipped,
        /// so a Sprite is a blank placeholder named after its path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                // Only TextAsset and Sprite are produced; any other type comes back null here,
                // where Unity would load the asset.
                if (typeof(T) == typeof(TextAsset))
                {
                    string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                    string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
                    asset = files.Length > 0 ? new TextAsset(File.ReadAllText(files[0])) : null;
                }
                else if (typeof(T) == typeof(Sprite))
                {
                    asset = new Sprite();
                }
                if (asset != null)
                {
                    asset.name = path;
                }
                loaded[key] = asset;
            }
            return asset as T;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count)
        {
            // The count only grows in this stub; in Unity emitted particles die when their
            // lifetime ends.
            particleCount += count;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        public float time;

        public void Play()
        {
            // Here isPlaying stays true and time stays 0; Unity advances time and clears isPlaying
            // when a non-looping clip ends.
            isPlaying = true;
            time = 0;
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }

    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    /// <summary>
    /// A real HTTP GET, started at once; text is the body, or "" when the request fails.
    /// </summary>
    public class WWW
    {
        private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private Task<string> request;

        public WWW(string url)
        {
            request = Fetch(url);
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string text
        {
            get { return request.Result; }
        }

        private static async Task<string> Fetch(string url)
        {
            try
            {
                return await client.GetStringAsync(url);
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
