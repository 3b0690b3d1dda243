// Stand-in for the Unity engine, which cannot be had here. It holds only what src/script.cs calls, and the few
// members the host (example/) needs to build a scene and read what it shows, each doing that work plainly.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum FontStyle { Normal, Bold }

    public class GameObject {
        private readonly List<Component> components = new List<Component>();

        public GameObject() {
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default;
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component {
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        /// <summary>Rotation in degrees about each axis, each kept within 0 to 360.</summary>
        public Vector3 eulerAngles { get; set; }

        public void Rotate(float xAngle, float yAngle, float zAngle) {
            eulerAngles = new Vector3(Wrap(eulerAngles.x + xAngle), Wrap(eulerAngles.y + yAngle), Wrap(eulerAngles.z + zAngle));
        }

        private static float Wrap(float angle) {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }

    public class MonoBehaviour : Component { }

    public class Camera : Component {
        public float orthographicSize { get; set; } = 5f;
    }

    public class Material {
        public Color color { get; set; }
    }

    public class Renderer : Component {
        public Material material { get; set; } = new Material();
    }

    /// <summary>The window's size in pixels, which the host sets.</summary>
    public static class Screen {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Random {
        private static readonly System.Random generator = new System.Random();

        /// <summary>A whole number from min up to, but not including, max.</summary>
        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }
    }

    public static class Debug {
        /// <summary>Unity writes this to its log, not to the screen: here, standard error.</summary>
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application {
        /// <summary>There is no browser here, so the address is printed.</summary>
        public static void OpenURL(string url) {
            Console.WriteLine("open " + url);
        }

        public static void Quit() {
            Environment.Exit(0);
        }
    }

    /// <summary>
    /// Saved whole numbers, kept as key=value lines in playerprefs.txt in the working directory so that they last
    /// from one launch to the next.
    /// </summary>
    public static class PlayerPrefs {
        private const string FileName = "playerprefs.txt";

        public static bool HasKey(string key) {
            return Load().ContainsKey(key);
        }

        public static int GetInt(string key) {
            return Load().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value) {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pref in prefs) {
                lines.Add(pref.Key + "=" + pref.Value);
            }
            File.WriteAllLines(FileName, lines);
        }

        public static void DeleteAll() {
            File.Delete(FileName);
        }

        private static Dictionary<string, int> Load() {
            Dictionary<string, int> prefs = new Dictionary<string, int>();
            if (File.Exists(FileName)) {
                foreach (string line in File.ReadAllLines(FileName)) {
                    int split = line.LastIndexOf('=');
                    prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
            }
            return prefs;
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text { get; set; } = "";
        public FontStyle fontStyle { get; set; }
    }
}
