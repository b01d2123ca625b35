/*
 * Stand-in for Unity's scene module (UnityEngine.SceneManagement). A load switches at the end of
 * the frame: the objects not kept by DontDestroyOnLoad go, the scene's registered set-up runs and its
 * objects get Awake and Start.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The loaded scene, plus one for a load still pending.</summary>
        public static int sceneCount { get { return Engine.pendingScene != null || Engine.pendingLoad != null ? 2 : 1; } }

        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingLoadScene = sceneName;
            return Engine.pendingLoad = new AsyncOperation();
        }
    }
}
