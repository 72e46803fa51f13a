/*
 * Stand-in for the Unity engine's services as the game calls them: Application, Debug, PlayerPrefs
 * (kept in one file in persistentDataPath), Resources (the output's Resources/ folder), the asset
 * types (TextAsset, AudioClip, Font, Material), AudioSource, AudioListener, Animator, BoxCollider,
 * WWW (a real HTTP GET) and the Android device behind AndroidJavaClass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Web;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The game's build target; a test may set IPhonePlayer.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            // Always the local network here; Unity reports the device's actual reachability,
            // NotReachable included.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address; Unity opens it in the browser.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Engine.errors.Add(exception);
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> prefs()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (path != file)
            {
                file = path;
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }
            return values;
        }

        internal static void reload()
        {
            file = null;
        }

        static void save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static void SetString(string key, string value)
        {
            prefs()[key] = value;
            // Writes the file on every set; Unity keeps changes in memory until PlayerPrefs.Save
            // or quitting.
            save();
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return prefs().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            // Values are kept as text, so a key set with SetString to "5" reads back as 5 here;
            // Unity keeps the type and gives the default instead.
            return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
        }

        public static void DeleteAll()
        {
            prefs().Clear();
            save();
        }
    }

    public static class Resources
    {
        /// <summary>The file at that path under the output's Resources/, any extension; null where none.</summary>
        public static Object Load(string path)
        {
            if (path == null)
            {
                return null;
            }
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
            {
                switch (Path.GetExtension(file))
                {
                    case ".xml":
                    case ".txt":
                        return new TextAsset(File.ReadAllText(file)) { name = name };
                    case ".prefab":
                        return prefab(name, file);
                    case ".wav":
                        return new AudioClip() { name = name };
                }
            }
            return null;
        }

        // A placeholder holds, in the engine's prefab form, a list item's tag ("m_TagString: BuyGoodsItem")
        // and the objects that the code finds in it by name, as its children ("m_Name: BuyPanel").
        static GameObject prefab(string name, string file)
        {
            GameObject go = new GameObject(name, false);
            foreach (string line in File.ReadAllLines(file))
            {
                string[] pair = line.Split(':', 2);
                if (pair[0] == "m_TagString")
                {
                    go.tag = pair[1].Trim();
                }
                else if (pair[0] == "m_Name")
                {
                    new GameObject(pair[1].Trim(), false).transform.parent = go.transform;
                }
            }
            return go;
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

    public class AudioClip : Object
    {
        public float length
        {
            // Always 0; Unity gives the clip's duration in seconds.
            get { return 0f; }
        }
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        // A disabled source stops and plays nothing.
        public override bool enabled
        {
            get { return base.enabled; }
            set
            {
                base.enabled = value;
                if (!value)
                {
                    Stop();
                }
            }
        }

        public void Play()
        {
            if (enabled && clip != null)
            {
                // Stays true until Stop or disabling; Unity clears it when a clip that does not
                // loop ends.
                isPlaying = true;
                Debug.Log(name + " plays " + clip.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }
    }

    public class BoxCollider : Behaviour
    {
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };

        public WWW(string url)
        {
            try
            {
                // Blocks until the response or the 5-second timeout, so the result is ready on
                // return; Unity's WWW downloads in the background and is read once isDone.
                using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, url)))
                using (StreamReader reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                text = string.Empty;
                error = e.Message;
            }
        }

        public string text { get; }

        /// <summary>Null on success.</summary>
        public string error { get; }

        public static string EscapeURL(string s)
        {
            return EscapeURL(s, Encoding.UTF8);
        }

        public static string EscapeURL(string s, Encoding e)
        {
            return HttpUtility.UrlEncode(s, e);
        }

        public static string UnEscapeURL(string s)
        {
            return HttpUtility.UrlDecode(s, Encoding.UTF8);
        }
    }

    // The device: no sales-channel ad ids, and an id made once at random and kept.
    public class AndroidJavaObject
    {
        public T Call<T>(string methodName, params object[] args)
        {
            object result = null;
            if (methodName == "getUInfo")
            {
                result = "<Root></Root>";
            }
            else if (methodName == "getAndroidId")
            {
                string file = Path.Combine(Application.persistentDataPath, "android_id");
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                }
                result = File.ReadAllText(file);
            }
            // Only these two method names give a value, and args are ignored; Unity calls the
            // named Java method.
            return (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
