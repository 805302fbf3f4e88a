/*
 * Shared InputBinding instances for J, P and the middle and right mouse buttons, each created
 * once.
 */
using UnityEngine;

public static class PCBSInput
{
    public static InputBinding m_toggleJobStatus = new InputBinding(KeyCode.J);
    public static InputBinding m_cameraPan = new InputBinding(KeyCode.Mouse2);
    public static InputBinding m_cameraRotate = new InputBinding(KeyCode.Mouse1);
    public static InputBinding m_power = new InputBinding(KeyCode.P);
}
