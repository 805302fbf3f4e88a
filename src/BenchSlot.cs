/*
 * An empty component, used only as a field and parameter type by WorkStation and JobStatusUI.
 */
using UnityEngine;

public class BenchSlot : MonoBehaviour
{
}
