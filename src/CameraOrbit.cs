/*
 * Holds the Case that Configure sets as the camera's target and stores nothing else.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour
{
    public Case m_target;

    public void Configure(Case target)
    {
        m_target = target;
    }
}
