using UnityEngine;

namespace ElraTor;

/// <summary>
/// The one T in the current scene, set when it wakes.
/// </summary>
public class SceneOnlySingleton<T> : MonoBehaviour where T : SceneOnlySingleton<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
