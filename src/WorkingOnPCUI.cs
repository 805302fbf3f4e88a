/*
 * A panel holding a reference to its PowerButton.
 */
using UnityEngine;

public class WorkingOnPCUI : MonoBehaviour
{
    public PowerButton powerOnButton;
}
