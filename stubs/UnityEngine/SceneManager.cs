// Stands in for the Unity engine, which is not on these machines: its scene loading and UI text.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new();
        static string pending;

        // Scenes are not written here, so the start registers one builder per scene name.
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        // As in Unity, the load happens at the start of the next frame.
        public static void LoadScene(string sceneName) => pending = sceneName;

        // Everything that DontDestroyOnLoad did not keep goes, then the scene is built.
        internal static void ApplyPendingLoad()
        {
            if (pending == null)
            {
                return;
            }
            Action build = builders[pending];
            pending = null;
            foreach (GameObject gameObject in GameObject.live.Where(g => !g.Kept).ToArray())
            {
                Object.Destroy(gameObject);
            }
            build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
