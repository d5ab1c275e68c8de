using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs.
/// </summary>
public static class Options
{
    public const string ORIENTATION_VERTICAL_KEY = "orientation_vertical";
    
    /// <summary>
    /// Vertical while the setting is unset.
    /// </summary>
    public static bool OrientationIsVertical
    {
        get { return PlayerPrefs.GetInt(ORIENTATION_VERTICAL_KEY, 1) == 1; }
    }
    
    public static void Apply()
    {
        Screen.orientation = OrientationIsVertical ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
    }
}
