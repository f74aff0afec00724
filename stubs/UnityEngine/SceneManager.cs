// Stand-in for the engine: scene loading. The host lists the build's scenes and builds a scene's
// objects when sceneLoaded is raised; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static readonly List<string> scenes = new List<string>();
        public static event Action<Scene> sceneLoaded;
        internal static string pending;
        static Scene active;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !scenes.Contains(sceneName))
            {
                Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count ? scenes[sceneBuildIndex] : null); }

        internal static void Activate()
        {
            active = new Scene { name = pending, buildIndex = scenes.IndexOf(pending) };
            pending = null;
            sceneLoaded?.Invoke(active);
        }

        internal static void Forget()
        {
            scenes.Clear();
            sceneLoaded = null;
            pending = null;
            active = new Scene();
        }
    }
}
