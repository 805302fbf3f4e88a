using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The career being played: the business, its cash and inventory, and its reviews, newest first.
/// </summary>
public class CareerStatus
{
    private static CareerStatus s_current;

    public static event Action s_onNewReview;

    public int m_cash;
    public List<PartDesc> m_inventory = new List<PartDesc>();

    private readonly string m_businessName;
    private readonly Calendar m_calendar;
    private readonly List<IReview> m_reviews = new List<IReview>();

    /// <summary>
    /// A new career becomes the current one.
    /// </summary>
    public CareerStatus(string businessName, int cash, DateTime start)
    {
        m_businessName = businessName;
        m_cash = cash;
        m_calendar = new Calendar(start);
        s_current = this;
    }

    public static CareerStatus Get()
    {
        return s_current;
    }

    public string GetBusinessName()
    {
        return m_businessName;
    }

    public Calendar GetCalendar()
    {
        return m_calendar;
    }

    public List<IReview> GetReviews()
    {
        return m_reviews;
    }

    public void AddReview(IReview review)
    {
        m_reviews.Insert(0, review);
        s_onNewReview?.Invoke();
    }

    /// <summary>
    /// The mean stars of the latest reviews, 0 with none.
    /// </summary>
    public float GetStarRating()
    {
        return m_reviews.Take(CareerConstants.s_numberReviewsForStarRating).Select(r => r.GetStars()).DefaultIfEmpty(0f).Average();
    }
}
