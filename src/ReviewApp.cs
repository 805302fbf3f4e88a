/*
 * RankAppRow clones itself into a ranked row with a score bar, and ReviewApp shows the business
 * star rating and latest reviews, rebuilding them whenever CareerStatus raises its new-review
 * event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankAppRow : MonoBehaviour
{
    public Text m_rank;
    public Text m_name;
    public Text m_score;
    public Image m_scoreBar;
    public GameObject m_highlight;

    private PartDesc m_part;

    public RankAppRow Instantiate(Transform parent, PartDesc desc, int score, int rank, int maxScore)
    {
        RankAppRow row = Instantiate<RankAppRow>(this, parent);
        row.m_rank.text = rank.ToString();
        row.m_name.text = desc.m_uiName;
        row.m_score.text = score.ToString();
        // The bar fill is score over maxScore, so 30 of 120 fills a quarter of it.
        row.m_scoreBar.fillAmount = (float)score / maxScore;
        row.m_part = desc;
        return row;
    }

    public PartDesc GetPart()
    {
        return m_part;
    }

    public void SetHighlighted(bool highlight)
    {
        m_highlight.SetActive(highlight);
    }
}

public class ReviewApp : MonoBehaviour
{
	public Text m_companyName;
	public Text m_path;
	public Text m_nReviews;
	public StarRating m_starRating;
	public Transform m_reviewContainer;
	public ReviewEntry m_reviewPrefab;

	private void Awake()
	{
		// The static event is subscribed here and removed in OnDestroy, so a destroyed app is not
		// called for later reviews.
		CareerStatus.s_onNewReview += UpdateReviews;
		UpdateReviews();
		m_companyName.text = CareerStatus.Get().GetBusinessName();
		m_path.text = string.Format(I2.Loc.ScriptLocalization.ReviewApp.PATH, CareerStatus.Get().GetBusinessName());
		m_nReviews.text = string.Format(I2.Loc.ScriptLocalization.ReviewApp.BASED_ON_LAST_N_REVIEWS, CareerConstants.s_numberReviewsForStarRating);
	}

	private void OnDestroy()
	{
		CareerStatus.s_onNewReview -= UpdateReviews;
	}

	private void UpdateReviews()
	{
		m_starRating.SetRating(CareerStatus.Get().GetStarRating());
		// Child 0 is kept and all the others are destroyed; Destroy takes effect after the frame,
		// so childCount does not shrink during the loop.
		for (int i = 1; i < m_reviewContainer.childCount; i++)
		{
			Destroy(m_reviewContainer.GetChild(i).gameObject);
		}
		List<IReview> reviews = CareerStatus.Get().GetReviews();
		// At most the first 20 reviews are shown, in list order.
		for (int j = 0; j < Mathf.Min(20, reviews.Count); j++)
		{
			m_reviewPrefab.Instantiate(reviews[j], m_reviewContainer);
		}
	}
}
