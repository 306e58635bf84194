// Stand-in for the Unity engine's device and service classes: screen, camera, input, PlayerPrefs,
// application, logging, assets, sound, sprites, colliders, the Social sign-in and leaderboard service
// Analytics and the UI components Text, Image and Button. Nothing is drawn or played: what a player would see or hear is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); } }

        // Nothing is drawn, so a screen point is the world point.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool pressed, down;

        // The key reads as down during the next frame.
        public static void PressKey(KeyCode key) { pressed = true; }

        internal static void nextFrame()
        {
            down = pressed;
            pressed = false;
        }

        public static bool GetKeyDown(KeyCode key) { return down; }
    }

    /// <summary>
    /// Saved values in a text file, key=value a line, written on every Set.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";

        static Dictionary<string, string> read()
        {
            if (!File.Exists(path)) return new Dictionary<string, string>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = read();
            values[key] = value.ToString();
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key)
        {
            string value;
            return read().TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static bool HasKey(string key) { return read().ContainsKey(key); }
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void LoadLevel(int index) { Engine.pendingLevel = index; }

        public static void LoadLevel(string name) { Engine.pendingLevel = Engine.sceneIndex(name); }

        public static void Quit() { hasQuit = true; }

        public static void OpenURL(string url) { Console.WriteLine("open " + url); }

        public static void CaptureScreenshot(string filename) { Console.WriteLine("screenshot " + filename); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log " + message); }
    }

    public static class Resources
    {
        // The build has no resources.
        public static Object Load(string path) { return null; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture2D : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class BoxCollider2D : Behaviour { }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    /// <summary>
    /// The sign-in and leaderboard service: each board keeps its best score.
    /// </summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!boards.ContainsKey(board) || boards[board] < score)) boards[board] = score;
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> b in boards) Console.WriteLine("leaderboard " + b.Key + " best " + b.Value);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("event " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
