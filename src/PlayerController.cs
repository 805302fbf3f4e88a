using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PartDesc m_heldPart;
    public bool m_teleported;

    /// <summary>
    /// Marks the last move as a jump rather than a walk.
    /// </summary>
    public void SetTeleported()
    {
        m_teleported = true;
    }
}
