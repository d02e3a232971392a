// Stand-in for the Unity engine (not rebuilt): scene loading (SceneManager, Application); the load
// happens at the end of the frame (see PlayerHost).
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName
        {
            get { return PlayerHost.LoadedScene; }
        }

        /// <summary>Loads the scene with this build index (the order scenes were registered in).</summary>
        public static void LoadLevel(int index)
        {
            PlayerHost.RequestLoad(index);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            PlayerHost.RequestLoad(sceneName);
        }
    }
}
