// Stands in for the Unity engine, which can't run here and is not rebuilt: its values, time, input,
// resources, settings and UI text. There is no renderer: lines and materials only hold what they get.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class ColorUtility
    {
        // reads "#RRGGBB"
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            // Only this seven-character form parses here, and it gives an alpha of 1; Unity also
            // accepts #RGB, #RGBA, #RRGGBBAA and colour names, which give false in this stub.
            if (htmlString.Length != 7 || htmlString[0] != '#' || !int.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, null, out int rgb))
            {
                return false;
            }
            color = new Color((rgb >> 16) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        // halves go to the even number
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        Space
    }

    public static class Input
    {
        static KeyCode[] held = new KeyCode[0];
        static KeyCode[] down = held;
        static int click = -1;

        // set by the player before a frame: the mouse button clicked in it (-1 none) and the keys held
        public static void Set(int mouseButton, params KeyCode[] keys)
        {
            down = keys.Except(held).ToArray();
            held = keys;
            click = mouseButton;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return click == button;
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        // set by the player: the prefab leaves the scene and is loaded by its name
        public static void Register(GameObject prefab)
        {
            Engine.objects.Remove(prefab);
            prefabs[prefab.name] = prefab;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored here, and a prefab is found only if it was registered
            // under exactly this name; Unity loads assets from Resources folders and returns null
            // when the asset is not of the requested type.
            prefabs.TryGetValue(path, out Object prefab);
            return prefab;
        }
    }

    // kept in memory
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            values.TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        // the player's loop ends once this is set
        public static bool hasQuit;

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // This stub always returns a new shader carrying the name, whereas Unity returns null
            // for a shader it cannot find.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class LineRenderer : Component
    {
        public Material material;
        public float startWidth;
        public float endWidth;
        public Color startColor;
        public Color endColor;
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // takes effect at the end of the frame
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.next = sceneBuildIndex;
        }
    }
}
