using UnityEngine;

public class Bob : MonoBehaviour
{
    public float m_speed = 1f;
    public Vector3 m_offset;

    private Vector3 m_startPos;

    private float m_t;

    // Use this for initialization
    void Start ()
{
        m_startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
{
        m_t += Time.deltaTime * m_speed;
        // Swings between startPos±offset. The period is 2π/m_speed seconds, for example about 6.28
        // s at speed 1.
        transform.localPosition = m_startPos + m_offset * Mathf.Sin(m_t);
    }
}
