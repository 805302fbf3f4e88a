using UnityEngine;

/// <summary>
/// The workshop scene's controller: its player and whether job status shows in a bench slot.
/// </summary>
public class WorkshopController : MonoBehaviour
{
    private static WorkshopController s_instance;

    public bool m_showJobStatusInSlot;
    public PlayerController PlayerController;

    public static WorkshopController Get()
    {
        return s_instance;
    }

    private void Awake()
    {
        s_instance = this;
    }
}
