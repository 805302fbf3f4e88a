// Stand-in for the game engine's scenes (namespace UnityEngine.SceneManagement): only the active
// scene's name. The README names it.

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    private static Scene s_active = new Scene { name = "Workshop" };

    public static Scene GetActiveScene() => s_active;

    /// <summary>Only sets the active scene's name.</summary>
    public static void LoadScene(string name) => s_active = new Scene { name = name };
}
