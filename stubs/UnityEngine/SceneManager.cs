// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): the load takes effect at the end of
// the frame, when EngineHost removes the objects not kept and has the host build the new scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.sceneToLoad = sceneBuildIndex;
    }
}
