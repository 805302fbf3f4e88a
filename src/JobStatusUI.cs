using UnityEngine;

public class JobStatusUI : MonoBehaviour
{
    /// <summary>
    /// Shown for a slot, hidden for null.
    /// </summary>
    public void SetVisible(BenchSlot slot)
    {
        gameObject.SetActive(slot);
    }
}
