/*
 * Static fields carry the chosen loot, its panel, its task count, a new-loot flag and screen
 * ratios between scripts, and they persist across scene loads.
 */
using UnityEngine;

public class VariablesPassing : MonoBehaviour
{
    public static string loot_ID;
    public static GameObject lootPanel;
    public static int lootPanelNumberOfTasks = 0;
    public static bool new_loot_acquired = false;

    public static float screenWidthRatio = 0;
    public static float screenHeightRatio = 0;

}
