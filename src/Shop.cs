/*
 * Keeps a cart of entries with their counts and one checkout row per distinct entry, so m_cart and
 * m_rows always share the same keys. Each change to the cart or the delivery recomputes the total
 * and passes it to the final row, along with the career's cash and whether buying is allowed.
 * OnBuy takes the total from cash, adds each part to the inventory once per unit, and empties both
 * dictionaries. Start applies the default delivery so a total shows before any item is added.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The shop screen: keeps the cart and the chosen delivery, and keeps the checkout rows beneath it up
/// to date.
/// </summary>
public class Shop : MonoBehaviour
{
    public CheckoutRow m_checkoutRowPrefab;
    public Transform m_checkoutContainer;
    public CheckoutDeliveryRow m_deliveryRow;
    public CheckoutFinalRow m_finalRow;
    public BaseShopItem m_itemPage;

    public static bool s_freeDeliveryCheat;

    private readonly Dictionary<ShopEntry, int> m_cart = new Dictionary<ShopEntry, int>();
    private readonly Dictionary<ShopEntry, CheckoutRow> m_rows = new Dictionary<ShopEntry, CheckoutRow>();
    private DeliveryOption m_delivery = CareerConstants.s_delivery1;

    public static bool FreeDeliveryCheatEnabled()
    {
        return s_freeDeliveryCheat;
    }

    private void Start()
    {
        OnSelectDelivery(m_delivery);
    }

    public void AddItem(ShopEntry entry)
    {
        if (m_cart.ContainsKey(entry))
        {
            m_cart[entry]++;
        }
        else
        {
            m_cart[entry] = 1;
            m_rows[entry] = Instantiate(m_checkoutRowPrefab, m_checkoutContainer);
            m_rows[entry].Init(entry, 1);
        }
        UpdateTotal();
    }

    public void RemoveItem(ShopEntry entry)
    {
        // Removing an entry that is not in the cart changes nothing but still refreshes the total.
        // The row is removed only when the count reaches zero.
        if (m_cart.ContainsKey(entry) && --m_cart[entry] <= 0)
        {
            m_cart.Remove(entry);
            Destroy(m_rows[entry].gameObject);
            m_rows.Remove(entry);
        }
        UpdateTotal();
    }

    public void OnSelectDelivery(DeliveryOption option)
    {
        m_delivery = option;
        m_deliveryRow.SetDeliveryOption(option);
        UpdateTotal();
    }

    public void ShowItemPage(ShopEntry entry)
    {
        m_itemPage.Init(entry.m_part);
        m_itemPage.gameObject.SetActive(true);
    }

    public void OnBuy()
    {
        CareerStatus career = CareerStatus.Get();
        career.m_cash -= GetTotal();
        foreach (KeyValuePair<ShopEntry, int> item in m_cart)
        {
            // An entry with a count of 3 adds its part three times.
            career.m_inventory.AddRange(Enumerable.Repeat(item.Key.m_part, item.Value));
        }
        foreach (CheckoutRow row in m_rows.Values)
        {
            Destroy(row.gameObject);
        }
        m_cart.Clear();
        m_rows.Clear();
        UpdateTotal();
    }

    private int GetTotal()
    {
        int delivery = FreeDeliveryCheatEnabled() ? 0 : m_delivery.m_cost;
        return m_cart.Sum(item => item.Key.m_cost * item.Value) + delivery;
    }

    private void UpdateTotal()
    {
        int total = GetTotal();
        int cash = CareerStatus.Get().m_cash;
        // The flag is true only when the cart is not empty and the total is at most the cash. For
        // example, 2 parts at 100 each with Express delivery total 250.
        m_finalRow.Set(total.ToCash(), cash.ToCash(), m_cart.Count > 0 && total <= cash);
    }
}
