/*
 * One basket line of the checkout: it shows a part's price, quantity and line total, and relays
 * add, delete, remove and show clicks to the Shop in its parents while keeping its own count in
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckoutRow : MonoBehaviour
{
    public Text m_category;
    public Text m_name;
    public Image m_image;
    public Text m_price;
    public Text m_quantity;
    public Text m_total;
    public Button m_add;
    public Button m_delete;

    private int m_quantityNo;
    private ShopEntry m_entry;

    public void Init(ShopEntry entry, int quantity)
    {
        m_entry = entry;
        PartDesc part = entry.m_part;
        m_quantityNo = quantity;
        m_category.text = ("ShopApp/" + part.m_shopCategory).Localized();
        m_name.text = part.m_uiName;
        m_price.text = entry.m_cost.ToCash();
        m_image.sprite = PartsDatabase.GetProductIcon(part);
        // One-time purchases cannot change quantity, so both buttons are hidden.
        if (m_entry.m_part.IsOneTimePurchase())
        {
            m_add.gameObject.SetActive(false);
            m_delete.gameObject.SetActive(false);
        }
        UpdateQuantity();
    }

    private void UpdateQuantity()
    {
        m_quantity.text = m_quantityNo.ToString();
        // The line total is unit cost times count, so a cost of 40 at quantity 3 shows 120 through
        // ToCash.
        m_total.text = (m_entry.m_cost * m_quantityNo).ToCash();
    }

    public void OnAdd()
    {
        Shop shop = GetComponentInParent<Shop>();
        shop.AddItem(m_entry);
        m_quantityNo++;
        UpdateQuantity();
    }

    public void OnDelete()
    {
        Shop shop = GetComponentInParent<Shop>();
        shop.RemoveItem(m_entry);
        m_quantityNo--;
        UpdateQuantity();
    }

    public void OnRemove()
    {
        Shop shop = GetComponentInParent<Shop>();
        // Removes the entry from the shop once per unit counted here; this row's own count and
        // text are left as they are.
        for (int i = 0; i < m_quantityNo; i++)
        {
            shop.RemoveItem(m_entry);
        }
    }

    public void OnShowItem()
    {
        if (!m_entry.m_part.IsOneTimePurchase())
        {
            Shop shop = GetComponentInParent<Shop>();
            shop.ShowItemPage(m_entry);
        }
    }
}
