/*
 * Shows the checkout total and cash strings, enables buying only when allowed, and forwards the
 * buy click to the Shop found among the parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckoutFinalRow : MonoBehaviour
{
    public Text m_total;
    public Text m_cash;
    public Button m_buyButton;

    public void Set(string total, string cash, bool canBuy)
    {
        m_total.text = total;
        m_cash.text = cash;
        m_buyButton.interactable = canBuy;
    }

    public void OnBuy()
    {
        GetComponentInParent<Shop>().OnBuy();
    }
}
