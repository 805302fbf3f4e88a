/*
 * Holds whether the computer is running. TurnOn and TurnOff set it, Case.IsRunning reads it, and
 * it starts false.
 */
using UnityEngine;

public class Motherboard : MonoBehaviour
{
    private bool m_running;

    public bool GetComputerRunning()
    {
        return m_running;
    }

    public void TurnOn()
    {
        m_running = true;
    }

    public void TurnOff()
    {
        m_running = false;
    }
}
