// Stand-in for the game engine's events (namespace UnityEngine.Events). The README names it.

namespace UnityEngine.Events;

public delegate void UnityAction();

public class UnityEvent
{
    internal UnityAction m_calls;

    public void AddListener(UnityAction call) => m_calls += call;
    public void Invoke() => m_calls?.Invoke();
}
