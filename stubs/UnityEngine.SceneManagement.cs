// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load replaces the current
// scene's objects at the next frame, and sceneLoaded asks the host to lay out the new scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return GameObject.all.ToArray();
        }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static string pending;
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        // At the start of a frame: the host lays out the new scene, then its active scripts get OnEnable
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            GameObject.all = new List<GameObject>();
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            foreach (GameObject go in GameObject.all.Where(o => o.activeSelf).ToArray())
            {
                go.Enable();
            }
        }
    }
}
