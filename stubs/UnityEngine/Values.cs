// Stand-in for the engine (Unity): value types, time, random numbers, input, log, persistent
// folder and JSON. Not the engine itself.
using System;
using System.IO;
using Newtonsoft.Json;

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

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 left
        {
            get { return new Vector3(-1, 0, 0); }
        }

        public static Vector3 right
        {
            get { return new Vector3(1, 0, 0); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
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

        public override string ToString()
        {
            return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
        }
    }

    /// <summary>
    /// Has no x, y, z or w fields here, so identity is an empty value; in Unity, Quaternion holds
    /// four components and identity is (0, 0, 0, 1).
    /// </summary>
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

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float frameTime)
        {
            deltaTime = frameTime * timeScale;
            realtimeSinceStartup += frameTime;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            timeScale = 1;
            realtimeSinceStartup = 0;
        }
    }

    /// <summary>Random numbers; the environment variable UNITY_RANDOM_SEED fixes the seed so runs repeat.</summary>
    public static class Random
    {
        static System.Random rng;

        static System.Random Rng
        {
            get { return rng ?? (rng = NewRng()); }
        }

        static System.Random NewRng()
        {
            string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
            return string.IsNullOrEmpty(seed) ? new System.Random() : new System.Random(int.Parse(seed));
        }

        internal static void Reset()
        {
            rng = null;
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : Rng.Next(min, max);
        }

        /// <summary>
        /// Never returns max here, since NextDouble stays below 1, while Unity's float Range can
        /// return max itself.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)Rng.NextDouble() * (max - min);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
        }
    }

    public static class Application
    {
        /// <summary>The folder that UNITY_PERSISTENT_DATA_PATH names, else one in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "defence-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>
    /// Hands off to Newtonsoft.Json, which also writes public properties and accepts a bare array
    /// or list at the top level; Unity's JsonUtility serializes fields only and needs an object at
    /// the top level.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
