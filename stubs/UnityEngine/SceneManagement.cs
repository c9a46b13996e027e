// Stand-in for the Unity engine: scene loading. Not Unity's code: loading ends the current scene's
// objects and records the index, for the host to build that scene.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int activeScene;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeScene };

        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.ToList().ForEach(Object.Destroy);
            activeScene = sceneBuildIndex;
        }
    }
}
