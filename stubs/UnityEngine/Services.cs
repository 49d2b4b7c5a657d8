// Stand-in for the Unity engine: time, mouse input, ray casts, saved settings, the screen, the
// application and scene loading, plus the small Host class through which a host program drives it.
// No Unity code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time { public static float time => Engine.time; }

    public static class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        /// <summary>The nearest collider of an active object that is not on layer 2 (Ignore Raycast).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.gameObject.layer == 2) continue;
                Transform t = c.transform;
                Quaternion back = Quaternion.Inverse(t.rotation);
                float k = c.Hit(Vector3.Descale(back * (origin - t.position), t.lossyScale), Vector3.Descale(back * d, t.lossyScale));
                if (k < 0 || k > best) continue;
                best = k;
                hit = new RaycastHit { transform = t };
            }
            return hit.transform != null;
        }
    }

    /// <summary>Saved integers, kept in one file so that a later start reads them.</summary>
    public static class PlayerPrefs
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-stand-in", "playerprefs.txt");
        static Dictionary<string, int> values;
        /// <summary>The file; tests point it at one of their own.</summary>
        public static string FilePath { get => path; set { path = value; values = null; } }
        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l[..l.LastIndexOf('=')], l => int.Parse(l[(l.LastIndexOf('=') + 1)..]))
            : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static bool fullScreen { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public class Display
    {
        public static Display main { get; } = new Display();
        public int systemWidth => 1920;
        public int systemHeight => 1080;
    }

    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>The host program's side: scene builders, frames, the mouse, quitting and a reset.</summary>
    public static class Host
    {
        /// <summary>The builder creates the scene's objects when SceneManager.LoadScene(scene) takes effect.</summary>
        public static void Register(string scene, Action build) => Engine.builders[scene] = build;
        public static string Scene => Engine.scene;
        public static bool HasQuit => Engine.quit;
        public static void Frame() => Engine.Frame();
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
        }
        /// <summary>The mouse button goes down at a screen point for the next frame.</summary>
        public static void Press(Vector3 screenPoint) { Input.mousePosition = screenPoint; Input.down = true; }
        /// <summary>The mouse button comes up for the next frame.</summary>
        public static void Release() => Input.up = true;
        /// <summary>An empty world at time 0, windowed at 1280x720, with no builders.</summary>
        public static void Reset() => Engine.Reset();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
