using UnityEngine;
using UnityEngine.UI;

public class StarRating : MonoBehaviour
{
    public Image[] m_stars;

    /// <summary>
    /// 3.5 fills three stars and half of the fourth.
    /// </summary>
    public void SetRating(float rating)
    {
        for (int i = 0; i < m_stars.Length; i++)
        {
            m_stars[i].fillAmount = Mathf.Clamp01(rating - i);
        }
    }
}
