/*
 * Shows one delivery option as a row with name and cost labels. Init stores the option and fills
 * both labels, using zero-cost text while the shop's free-delivery cheat is on. In the esports
 * DLC, Update re-renders the labels whenever the cheat state changes. Clicking the row passes the
 * option to the parent Shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeliveryOptionRow : MonoBehaviour
{
    public Text m_name;

    public Text m_cost;

    public GameObject m_selection;

    DeliveryOption m_option;

    /// <summary>
    /// Holds the cheat state last rendered, so Update rewrites the labels only when it changes.
    /// </summary>
    bool m_showingFreePostage = false;
    
    public void Init(DeliveryOption option)
    {
        m_option = option;

        m_showingFreePostage = Shop.FreeDeliveryCheatEnabled();

        m_cost.text = GetCostText(m_showingFreePostage);
        m_name.text = GetNameText(m_showingFreePostage);
    }

    string GetCostText(bool _isFree)
    {
        if (_isFree)
            return 0.ToCash();

        return m_option.m_cost <= 0 ? "FREE" : m_option.m_cost.ToCash();
    }

    string GetNameText(bool _isFree)
    {
        string delivery = m_option.m_name;

        // The price is added only for a paid option shown at its price; a cost of 5 gives "Name
        // ($5)".
        if ((m_option.m_cost > 0) && (!_isFree))
            delivery += " ($" + m_option.m_cost + ")";

        return delivery;
    }

    public void SetSelected(bool sel)
    {
        m_selection.SetActive(sel);
        // Only the selected row shows its cost label.
        m_cost.gameObject.SetActive(sel);
    }

    public DeliveryOption GetOption()
    {
        return m_option;
    }

    public void OnClick()
    {
        GetComponentInParent<Shop>().OnSelectDelivery(m_option);
    }

    public void Update()
    {
        if (GameController.IsEsportsDLC())
        {
            bool isCheatEnabled = Shop.FreeDeliveryCheatEnabled();

            if (m_showingFreePostage != isCheatEnabled)
            {
                m_showingFreePostage = isCheatEnabled;

                m_cost.text = GetCostText(m_showingFreePostage);
                m_name.text = GetNameText(m_showingFreePostage);
            }
        }
    }
}
