/// <summary>
/// Fixed career values: delivery options costing 0, 50 and 100, and how many of the latest reviews
/// the star rating averages.
/// </summary>
public static class CareerConstants
{
    public static readonly DeliveryOption s_delivery1 = new DeliveryOption("Standard", 0);
    public static readonly DeliveryOption s_delivery2 = new DeliveryOption("Express", 50);
    public static readonly DeliveryOption s_delivery3 = new DeliveryOption("Next Day", 100);
    public static readonly int s_numberReviewsForStarRating = 10;
}
