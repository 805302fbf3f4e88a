/*
 * An empty component; Slot treats a non-null one as its installed part.
 */
using UnityEngine;

public class PartInstanceContainer : MonoBehaviour
{
}
