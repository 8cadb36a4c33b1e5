// A stand-in for the Unity engine, not the engine: loading scenes by name from those that the
// host added with Engine.AddScene.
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
            return new Scene { name = Engine.scene };
        }

        // The scene is built at the start of the next frame, after the current one is destroyed.
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
            {
                Engine.loading = sceneName;
            }
            else
            {
                System.Console.WriteLine($"Scene '{sceneName}' can't be loaded: it is not in the build settings.");
            }
        }
    }
}
