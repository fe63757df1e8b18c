// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): not Unity. Scenes are the
// builders registered in Engine.Scenes; a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        // The progress rises over a few frames to 0.9; the frame after, the scene loads and isDone turns true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return Engine.pendingLoad = new AsyncOperation();
        }

        public static Scene GetSceneAt(int index) => new Scene { name = Engine.sceneName };
    }
}
