// Stand-in for Unity's scene management: the host registers the build list in Engine.scenes, and a
// load takes effect at the end of the frame.
namespace UnityEngine {
    public class AsyncOperation {
        internal int scene;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager {
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Index(sceneName));

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loadingAsync = new AsyncOperation { scene = Index(sceneName) };

        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.sceneIndex].name, buildIndex = Engine.sceneIndex };

        static int Index(string sceneName) => Engine.scenes.FindIndex(s => s.name == sceneName);
    }
}
