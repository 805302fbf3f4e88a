using UnityEngine;

/// <summary>
/// A computer case on the bench, holding its motherboard among its parts.
/// </summary>
public class Case : MonoBehaviour, IBlocker
{
    public bool m_showingBlocking;

    private Motherboard m_motherboard;

    public bool IsRunning()
    {
        return m_motherboard && m_motherboard.GetComputerRunning();
    }

    public Motherboard GetMotherboard()
    {
        return m_motherboard;
    }

    public void UpdateGameStatus()
    {
        m_motherboard = GetComponentInChildren<Motherboard>();
    }

    public void ShowBlocking(bool show)
    {
        m_showingBlocking = show;
    }
}
