/*
 * Holds two static ints shared across scripts; level_sel2 backs BikeControl.currentLevel.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public static int selectMenu;
    public static int level_sel2;
}
