// Stand-in for the Unity engine: what the scripts call, and Engine, with which the example plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object { public string name; }
    public class Sprite : Object { }
    public class AnimationClip : Object { public float length; }
    public record struct Vector3(float x, float y, float z);

    public class GameObject : Object
    {
        /// <summary>
        /// In this stub the tag of a new object defaults to the empty string, while Unity reports
        /// untagged objects as "Untagged".
        /// </summary>
        public string tag = "";
        public bool activeSelf = true;
        public List<Component> parts = new();
        public Transform transform;
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.scene.Add(this); }
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; parts.Add(c); return c; }
        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
        public Animation animation => GetComponent<Animation>();
        public static GameObject Find(string name) => Engine.scene.Find(g => g.activeSelf && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component { public Vector3 position; }
    public class Behaviour : Component { public bool enabled = true; }
    public class Collider : Behaviour { }
    public class CharacterController : Collider { }
    public class WheelCollider : Collider { public float brakeTorque; }
    public class AudioSource : Behaviour { public bool mute; }
    public static class AudioListener { public static bool pause; }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        /// <summary>
        /// Play here only prints the object's name and the clip name; it neither plays anything nor
        /// returns a bool, unlike Unity's Animation.Play.
        /// </summary>
        public void Play(string name) => Console.WriteLine($"{gameObject.name} plays {name}");
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

        // Calls a method by name and argument types, non-public ones too, as the engine does.
        public bool Send(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, args.Select(a => a.GetType()).ToArray());
            m?.Invoke(this, args);
            return m != null;
        }
    }

    public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public static class Time { public static float timeScale = 1f; }

    public static class Engine
    {
        public static List<GameObject> scene = new();
        static float time;
        static List<(float at, IEnumerator routine)> waiting = new();

        public static void NewScene() { scene.Clear(); waiting.Clear(); }

        public static List<MonoBehaviour> Scripts() => scene.SelectMany(g => g.parts).OfType<MonoBehaviour>().ToList();

        public static void Begin()
        {
            Scripts().ForEach(s => s.Send("Awake"));
            Scripts().ForEach(s => s.Send("Start"));
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext()) waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }

        // Moves game time on, scaled by Time.timeScale, and resumes the routines whose wait is over.
        public static void Pass(float seconds)
        {
            time += seconds * Time.timeScale;
            foreach (var w in waiting.ToList())
                if (w.at <= time && waiting.Remove(w)) Run(w.routine);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        // Finds the art shipped under src/Resources, which the build copies beside the program.
        public static Object Load(string path, Type type)
        {
            // This stub checks only that a png file exists on disk and returns an empty object of
            // the asked type, while Unity loads the asset itself from the Resources folders built
            // into the game.
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = Path.GetFileName(path);
            return o;
        }
    }

    public static class Application
    {
        public static Action<string> sceneLoader;
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        /// <summary>
        /// The scene is rebuilt at once, inside this call, while Unity's LoadLevelAsync loads in
        /// the background over later frames.
        /// </summary>
        public static void LoadLevelAsync(string name) { Console.WriteLine("load scene " + name); sceneLoader?.Invoke(name); }
    }

    public static class Social
    {
        public static LocalUser localUser = new();
        public static void ShowLeaderboardUI() => Console.WriteLine("Social: leaderboard shown");
        public static void ShowAchievementsUI() => Console.WriteLine("Social: achievements shown");
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        // The player's answer at the next sign-in.
        public bool answer;
        public void Authenticate(Action<bool> done)
        {
            Console.WriteLine("Social: sign-in " + (answer ? "accepted" : "refused"));
            done(answer);
        }
    }
}
