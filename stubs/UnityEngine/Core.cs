// Stand-in for Unity's value types and static services (vectors, maths, time, input, random,
// logging, PlayerPrefs, Application, Screen, inspector attributes). Not the Unity engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float time { get { return Engine.time; } }
    }

    public static class Input
    {
        /// <summary>
        /// Only button 0 can report a release here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Engine.mouseUp;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// Plain fields with fixed defaults, unlike Unity's read-only properties. The platform
        /// always reads Android, and an empty persistentDataPath makes PlayerPrefs use
        /// PlayerPrefs.txt in the working folder.
        /// </summary>
        public static string persistentDataPath = "";
        public static string productName = "HHH";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;
    }

    public enum ScreenOrientation
    {
        Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280, where Unity reports the real screen's size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    /// <summary>Kept as "key TAB value" lines in PlayerPrefs.txt under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static void SetString(string key, string value)
        {
            values[key] = value ?? "";
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or the application quits.
            File.WriteAllLines(FilePath, values.Select(v => v.Key + "\t" + v.Value));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
