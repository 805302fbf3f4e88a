/*
 * Clones the review entry prefab under a parent and fills the date, author, text, star rating and
 * avatar from one review.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReviewEntry : MonoBehaviour
{
	public Text m_date;
	public Text m_from;
	public StarRating m_rating;
	public Text m_body;
	public Image m_avatar;
	public Sprite[] m_avatars;

	public ReviewEntry Instantiate(IReview rev, Transform parent)
	{
		return UnityEngine.Object.Instantiate<ReviewEntry>(this, parent).Init(rev);
	}

	private ReviewEntry Init(IReview rev)
	{
		m_date.text = CareerStatus.Get().GetCalendar().GetDateString(rev.GetDay(), "d");
		m_from.text = rev.GetFrom();
		m_body.text = rev.GetReview();
		// The avatar id wraps over the sprite list, so id 7 with 5 sprites picks sprite 2.
		m_avatar.sprite = m_avatars[rev.GetAvatarId() % m_avatars.Length];
		m_rating.SetRating(rev.GetStars());
		return this;
	}
}
