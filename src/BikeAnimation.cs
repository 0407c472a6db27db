/*
 * Holds one static crash flag that any script can read or set.
 */
using UnityEngine;

public class BikeAnimation : MonoBehaviour
{
    public static bool isCrashed;
}
