using UnityEngine;

/// <summary>
/// A game action bound to a key or mouse button.
/// </summary>
public class InputBinding
{
    private readonly KeyCode m_key;

    public InputBinding(KeyCode key)
    {
        m_key = key;
    }

    public bool IsDown()
    {
        return Input.GetKeyDown(m_key);
    }

    public bool IsHeld()
    {
        return Input.GetKey(m_key);
    }

    public bool IsUp()
    {
        return Input.GetKeyUp(m_key);
    }
}
