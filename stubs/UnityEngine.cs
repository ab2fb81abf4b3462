// Stand-in for the Unity engine (UnityEngine): only the members that the project, the example and
// the other stand-ins call. There are no scenes, frames or renderer; a coroutine runs to its end at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Base of the scripts that a GameObject holds.
    /// </summary>
    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Runs the coroutine to its end: a yielded coroutine runs in its place, and a yielded WWW
        /// is waited on because its members block until the request is done.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                {
                    StartCoroutine(nested);
                }
            }
        }
    }

    /// <summary>
    /// A named object that holds components.
    /// </summary>
    public class GameObject
    {
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        /// <summary>
        /// The name only labels the object in Unity's editor, which this host has not.
        /// </summary>
        public GameObject(string name)
        {
        }

        /// <summary>
        /// Adds the component and runs its Awake, as Unity does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        /// <summary>
        /// Calls the method, private too, on every component that has it, as UnitySendMessage does.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                Call(component, methodName, value);
            }
        }

        private static void Call(MonoBehaviour component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, args);
        }

        /// <summary>
        /// This host loads no scenes, so every object already lives for the whole run.
        /// </summary>
        public static void DontDestroyOnLoad(GameObject target)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The host sets it: true when it plays the phone.
        /// </summary>
        public static bool isMobilePlatform { get; set; }

        /// <summary>
        /// The folder PersistentData under the working directory, made when first asked for.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory("PersistentData").FullName; }
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json under persistentDataPath, read on first use and written when the
    /// program exits.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                    prefs = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
                        File.WriteAllText(path, JsonSerializer.Serialize(prefs));
                }

                return prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Prefs.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This machine's own id, empty where it has none; the host may set another.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } =
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// A phone's screen in pixels; the host may set another.
    /// </summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 2400;
        public static Rect safeArea { get; set; } = new Rect(0, 0, 1080, 2320);
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int) Math.Ceiling(f);
        }
    }

    /// <summary>
    /// A real HTTP GET, started at once; bytes and error wait for it to end.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<HttpResponseMessage> request;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public byte[] bytes
        {
            get { return error == null ? request.Result.Content.ReadAsByteArrayAsync().Result : new byte[0]; }
        }

        /// <summary>
        /// Null on success, else what went wrong.
        /// </summary>
        public string error
        {
            get
            {
                try
                {
                    HttpResponseMessage response = request.Result;
                    return response.IsSuccessStatusCode
                        ? null
                        : (int) response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (AggregateException e)
                {
                    return e.InnerException.Message;
                }
            }
        }
    }

    /// <summary>
    /// A handle on a Java object; the Android stand-ins are C# classes named as the Java ones.
    /// </summary>
    public class AndroidJavaObject
    {
    }

    /// <summary>
    /// Reaches the Android stand-in whose full name is the Java class name.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T) type.GetProperty(fieldName).GetValue(null);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            type.GetMethod(methodName).Invoke(null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T) type.GetMethod(methodName).Invoke(null, args);
        }
    }
}
