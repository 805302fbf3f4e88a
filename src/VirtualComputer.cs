using UnityEngine;

/// <summary>
/// The computer on screen, running a saved computer; its OS lies beneath it.
/// </summary>
public class VirtualComputer : MonoBehaviour
{
    public ComputerSave m_computer;

    public ComputerSave GetComputer()
    {
        return m_computer;
    }
}
