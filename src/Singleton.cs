using UnityEngine;

namespace PCBS;

/// <summary>
/// The existing T, else a new one on its own object that keeps across scenes.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (!s_instance)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<T>();
            }
            return s_instance;
        }
    }
}
