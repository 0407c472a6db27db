/*
 * Holds the selected bike's name in one static string shared across scripts.
 */
using UnityEngine;

public class BikeSelection : MonoBehaviour
{
    public static string selectedBike;
}
