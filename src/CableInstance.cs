/*
 * A selectable cable: GetCableEnd returns its Slot, and selecting it only records the flag and
 * ignores showBlocking.
 */
using UnityEngine;

public class CableInstance : MonoBehaviour, ISelectable
{
    public Slot m_end;
    public bool m_selected;

    public ISelectable GetCableEnd()
    {
        return m_end;
    }

    public void SetSelected(bool selected, bool showBlocking)
    {
        m_selected = selected;
    }
}
