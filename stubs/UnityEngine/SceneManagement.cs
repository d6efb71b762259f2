// Stand-in for Unity's UnityEngine.SceneManagement: loading a scene destroys the objects of the
// current one (except those kept by DontDestroyOnLoad or registered as Resources assets) and records
// its name; the host then builds the new scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = string.Empty;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.transform.parent == null && !EngineLoop.kept.Contains(go))
                {
                    Object.Destroy(go);
                }
            }
            active = sceneName;
        }

        internal static void Clear() => active = string.Empty;
    }
}
