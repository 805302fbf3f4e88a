/*
 * Fills one shop product card from either a part description or a saved computer, writing the
 * name, short and long text and product icon into the assigned UI elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseShopItem : MonoBehaviour
{
    public Text m_name;
    public Image m_productImage;
    public Text m_desc;
    public Text m_longDesc;

    public void Init(PartDesc part)
    {
        m_name.text = part.m_uiShopName;
        m_desc.text = part.m_uiLongSpec;
        // The long-description text is optional on the card, and an unassigned field skips this
        // step.
        if (m_longDesc)
        {
            m_longDesc.text = ("PartDesc/" + part.m_id).Localized();
        }
        m_productImage.sprite = PartsDatabase.GetProductIcon(part);
    }

    public void Init(ComputerSave save)
    {
        m_name.text = save.GetUIName();
        m_desc.text = save.GetUIDesc();
        if (m_longDesc)
        {
            m_longDesc.text = save.GetUILongDesc();
        }
        m_productImage.sprite = PartsDatabase.GetProductIcon(save.caseID.GetPart());
    }
}
