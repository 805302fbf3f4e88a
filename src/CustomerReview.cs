/// <summary>
/// An immutable IReview from a customer: the constructor fixes the day, sender, text, avatar id and
/// stars, and each getter returns one of them unchanged.
/// </summary>
public class CustomerReview : IReview
{
    private readonly int m_day;
    private readonly string m_from;
    private readonly string m_text;
    private readonly int m_avatarId;
    private readonly float m_stars;

    public CustomerReview(int day, string from, string text, int avatarId, float stars)
    {
        m_day = day;
        m_from = from;
        m_text = text;
        m_avatarId = avatarId;
        m_stars = stars;
    }

    public int GetDay()
    {
        return m_day;
    }

    public string GetFrom()
    {
        return m_from;
    }

    public string GetReview()
    {
        return m_text;
    }

    public int GetAvatarId()
    {
        return m_avatarId;
    }

    /// <summary>
    /// CareerStatus.GetStarRating averages this value over the latest reviews, and nothing here
    /// checks its range.
    /// </summary>
    public float GetStars()
    {
        return m_stars;
    }
}
