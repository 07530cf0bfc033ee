// Stand-in for the Unity engine's static services: time, scene loading, saved settings (in memory),
// random numbers, math helpers, the log and the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
        public static float realtimeSinceStartup => (float)Engine.realNow;
    }

    public static class Application
    {
        /// <summary>Ends the current scene at the end of the frame and builds the one the host registered under that name.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void Save()
        {
        }

        public static void DeleteAll() => ints.Clear();
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("log: " + message);
    }

    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout;
    }
}
