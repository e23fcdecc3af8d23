// A plain stand-in for the Unity engine: the scene that plays, and its loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeName, pendingName;

        /// <summary>
        /// The start hands over the builder of each scene, as the engine has the scenes of its build.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeName };
        }

        /// <summary>
        /// At the end of the frame, every object of the scene is dropped and the scene is built anew.
        /// </summary>
        public static void LoadScene(string name)
        {
            pendingName = name;
        }

        internal static void LoadPending()
        {
            if (pendingName == null)
                return;
            objects.Clear();
            activeName = pendingName;
            pendingName = null;
            builders[activeName]();
        }
    }
}
