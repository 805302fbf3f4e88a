/*
 * An empty component that RealIllumination.ShowComputer keeps a reference to.
 */
using UnityEngine;

public class ComputerSim : MonoBehaviour
{
}
