/// <summary>
/// A part that the shop sells, as described in Resources/Parts.csv.
/// </summary>
public class PartDesc
{
    public string m_id;
    public string m_uiName;
    public string m_uiShopName;
    public string m_uiLongSpec;
    public string m_shopCategory;
    public int m_price;
    public bool m_oneTimePurchase;
    public string m_icon;

    public bool IsOneTimePurchase()
    {
        return m_oneTimePurchase;
    }
}
