using UnityEngine;

public class BikeControl : MonoBehaviour
{
    // The level being played, which the menu and the daily challenge keep in MenuManager.level_sel2.
    public static int currentLevel { get { return MenuManager.level_sel2; } }
    public static bool triggerCamera;
}
