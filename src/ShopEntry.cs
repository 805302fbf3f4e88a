/// <summary>
/// Pairs a part with its cost, copied from the part's price when the entry is created.
/// </summary>
public class ShopEntry
{
    public PartDesc m_part;
    public int m_cost;

    public ShopEntry(PartDesc part)
    {
        m_part = part;
        m_cost = part.m_price;
    }
}
