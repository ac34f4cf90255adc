// Stand-in for UnityEngine.SceneManagement: scenes are builders that the host registers by name.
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
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeScene;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad did not keep, then builds the scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in Engine.objects.ToArray())
            {
                if (!gameObject.kept)
                    gameObject.Destroy();
            }
            activeScene = sceneName;
            builders[sceneName]();
        }
    }
}
