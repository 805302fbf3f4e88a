/*
 * Sets up the three delivery option rows of the checkout and marks which one is chosen; the row
 * order matches delivery constants 1, 2 and 3.
 */
using ElraTor;
using UnityEngine;

public class CheckoutDeliveryRow : MonoBehaviour
{
    public DeliveryOptionRow[] m_delivery;

    private void Start()
    {
        // In esports DLC mode the first option is hidden, and in the arena the second is hidden
        // too, leaving only the third; hidden rows still get Init below.
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsCurrentSceneTheArena())
            {
                m_delivery[0].gameObject.SetActive(false); 
                m_delivery[1].gameObject.SetActive(false);
            }
            else
            {
                m_delivery[0].gameObject.SetActive(false); 
            }
        }
        m_delivery[0].Init(CareerConstants.s_delivery1);
        m_delivery[1].Init(CareerConstants.s_delivery2);
        m_delivery[2].Init(CareerConstants.s_delivery3);
    }

    public void SetDeliveryOption(DeliveryOption option)
    {
        // An option equal to none of the three constants leaves every row unselected.
        m_delivery[0].SetSelected(option == CareerConstants.s_delivery1);
        m_delivery[1].SetSelected(option == CareerConstants.s_delivery2);
        m_delivery[2].SetSelected(option == CareerConstants.s_delivery3);
    }
}
