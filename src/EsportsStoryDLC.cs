/*
 * The scene's single instance reports whether the active scene's name equals m_arenaScene, which
 * defaults to Arena.
 */
using ElraTor;
using UnityEngine.SceneManagement;

public class EsportsStoryDLC : SceneOnlySingleton<EsportsStoryDLC>
{
    public string m_arenaScene = "Arena";

    public bool IsCurrentSceneTheArena()
    {
        return SceneManager.GetActiveScene().name == m_arenaScene;
    }
}
