// Stand-in for Unity's UnityEngine.SceneManagement (no Unity here): the scenes are the host's builders, in build
// order (Player.RegisterScene). A load, by name or build index, takes effect at the end of the frame: what is not
// kept with DontDestroyOnLoad is destroyed, the builder makes the next scene, and OnLevelWasLoaded follows.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return Engine.activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(Engine.sceneNames.IndexOf(sceneName), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex, "#" + sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestLoad(Engine.sceneNames.IndexOf(sceneName), sceneName);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
