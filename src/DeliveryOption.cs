/// <summary>
/// A named delivery choice and its cost, which Shop adds to the cart total.
/// </summary>
public class DeliveryOption
{
    public string m_name;
    public int m_cost;

    public DeliveryOption(string name, int cost)
    {
        m_name = name;
        m_cost = cost;
    }
}
