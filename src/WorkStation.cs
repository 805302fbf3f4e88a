/*
 * A component holding the BenchSlot it refers to.
 */
using UnityEngine;

public class WorkStation : MonoBehaviour
{
    public BenchSlot m_slot;
}
