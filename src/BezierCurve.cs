/*
 * Evaluates a cubic Bezier curve defined by four control points and approximates its length by
 * summing straight chords between sampled points.
 */
using UnityEngine;

public class BezierCurve
{
    private Vector3 m_p0;
    private Vector3 m_p1;
    private Vector3 m_p2;
    private Vector3 m_p3;

    public BezierCurve(Vector3 start, Vector3 t1, Vector3 t2, Vector3 end)
    {
        m_p0 = start;
        m_p1 = t1;
        m_p2 = t2;
        m_p3 = end;
    }

    public BezierCurve(Transform start, Transform end, float strength1, float strength2)
    {
        m_p0 = start.position;
        // The inner control points make the curve leave start along its forward vector and arrive
        // at end moving along end's forward vector.
        m_p1 = start.position + start.forward * strength1;
        m_p2 = end.position - end.forward * strength2;
        m_p3 = end.position;
    }

    public Vector3 At(float t)
    {
        float nT = (1.0f - t);
        return (nT * nT * nT) * m_p0 + 3.0f * nT * nT * t * m_p1 + 3.0f * nT * t * t * m_p2 + t * t * t * m_p3;
    }

    public float EstimateLength()
    {
        float length = 0.0f;
        // Chords are never longer than the arc they span, so sharp bends make the estimate come
        // out short.
        for (float i = 0.0f; i < 1.0f; i += 0.1f)
        {
            length += Vector3.Distance(At(i), At(i + 0.1f));
        }
        return length;
    }
}
