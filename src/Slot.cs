using UnityEngine;

/// <summary>
/// A place in a case for a part of one category.
/// </summary>
public class Slot : MonoBehaviour, ISelectable
{
    public string m_category;
    public PartInstanceContainer m_installed;
    public bool m_selected;

    /// <summary>
    /// Empty, and the part in the player's hand is of this slot's category.
    /// </summary>
    public bool CanFillWithCurrentItem()
    {
        PartDesc held = WorkshopController.Get().PlayerController.m_heldPart;
        return !m_installed && held != null && held.m_shopCategory == m_category;
    }

    public void SetSelected(bool selected, bool showBlocking)
    {
        m_selected = selected;
    }
}
