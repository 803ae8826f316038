// Stand-in for UnityEngine.SceneManagement: loads take effect at the end of the frame through the host's scene builders.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;

        /// <summary>False while the scene's objects are being destroyed by the next load.</summary>
        public bool isLoaded
        {
            get { return !Engine.unloading; }
        }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.objects.FindAll(g => g.transform.parent == null && !g.persistent).ToArray();
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
