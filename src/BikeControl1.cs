/*
 * Holds one static lights flag that scripts share as global state.
 */
using UnityEngine;

public class BikeControl1 : MonoBehaviour
{
    public static bool lights;
}
