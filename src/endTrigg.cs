/*
 * Holds one static counter, endCount, shared as a global across scripts.
 */
using UnityEngine;

public class endTrigg : MonoBehaviour
{
    public static int endCount;
}
