// Stand-in for the Unity engine: UnityEngine.SceneManagement, over the scenes that the start registers, and
// UnityEngine.Advertisements, whose ad only prints that it was shown.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() => System.Console.WriteLine("Advertisement shown");
    }
}
