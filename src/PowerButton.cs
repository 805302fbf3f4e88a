/*
 * Shows or hides the on-light object, as SetOn is told.
 */
using UnityEngine;

public class PowerButton : MonoBehaviour
{
    public GameObject m_onLight;

    public void SetOn(bool on)
    {
        m_onLight.SetActive(on);
    }
}
