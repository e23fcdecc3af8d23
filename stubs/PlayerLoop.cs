// A plain stand-in for the Unity engine: the player loop, with its time, input, screen and console.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// One call of PlayFrame plays one frame of 1/60 s: every script on an active object gets Start
    /// once, all Starts of the frame before its Updates, then each gets Update.
    /// </summary>
    public static class PlayerLoop
    {
        public const float frameTime = 1f / 60f;
        public static bool running = true;
        static long frames;

        public static void PlayFrame()
        {
            SceneManager.LoadPending();
            Time.time = ++frames * frameTime;

            List<MonoBehaviour> behaviours = SceneManager.objects.Where(obj => obj.activeSelf)
                .SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Call("Update");

            Input.keysDown.Clear();
            SceneManager.LoadPending();
        }

        /// <summary>
        /// Plays that many seconds of frames, or fewer if the game quits.
        /// </summary>
        public static void Play(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && running; i++)
                PlayFrame();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)random.NextDouble();
        }
    }

    public enum KeyCode
    {
        Escape, F5
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// The key goes down in the next frame that the player loop plays.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerLoop.running = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}
