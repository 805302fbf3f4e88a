using UnityEngine;

/// <summary>
/// The workshop's UI panels, reachable from anywhere once the UI has woken.
/// </summary>
public class WorkshopUI : MonoBehaviour
{
    public static WorkingOnPCUI m_workingOnPC;
    public static JobStatusUI m_jobStatus;

    public WorkingOnPCUI m_workingOnPCPanel;
    public JobStatusUI m_jobStatusPanel;

    private void Awake()
    {
        m_workingOnPC = m_workingOnPCPanel;
        m_jobStatus = m_jobStatusPanel;
    }
}
