// Stand-in for Unity's runtime services: Time, Input, PlayerPrefs, Application, Debug, Resources,
// RenderSettings, Camera and SceneManager. Values that a device or the player would give (axes,
// touches, the app identifier) are set by the host program.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled length of the current frame.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The touches on the screen this frame, set by the host.</summary>
        public static readonly List<Touch> touches = new List<Touch>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }

    public static class Application
    {
        /// <summary>The app's package name; the host sets it.</summary>
        public static string identifier { get; set; } = "";
        /// <summary>Set once the game has asked to quit; the host ends then.</summary>
        public static bool quitRequested { get; private set; }
        /// <summary>Every address the game asked to open, in order (there is no browser or store).</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace); }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return EngineLoop.SceneObjects().Where(go => go.activeInHierarchy && go.tag == "MainCamera")
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public sealed class Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        internal Action build;
    }

    public static class SceneManager
    {
        static readonly List<Scene> scenes = new List<Scene>();
        internal static Scene pending;
        internal static Scene active = new Scene { name = "", buildIndex = -1 };

        /// <summary>Registers a scene the host can build, in build order; a name registered again gets the new builder.</summary>
        public static void AddScene(string sceneName, Action build)
        {
            Scene known = scenes.Find(s => s.name == sceneName);
            if (known != null) known.build = build;
            else scenes.Add(new Scene { name = sceneName, buildIndex = scenes.Count, build = build });
        }

        public static Scene GetActiveScene() { return active; }

        /// <summary>Loads the scene at the start of the next frame, as Unity does; an unknown one is an error and nothing changes.</summary>
        public static void LoadScene(string sceneName)
        {
            Scene scene = scenes.Find(s => s.name == sceneName);
            if (scene == null) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else pending = scene;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
            else pending = scenes[sceneBuildIndex];
        }
    }
}
