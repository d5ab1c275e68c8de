using UnityEngine;

/// <summary>
/// The game's settings; static fields, so a test can shorten a round or the loading screen.
/// </summary>
public static class GlobalSettings
{
    public static float LoadingScreenDuration = 3.0f;
    public static float SingleActionDuration = 0.15f;
    public static bool SkipDestroyingAnimation = false;
    public static Color DefaultCircleColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    public static DifficultyMode[] DifficultyModes = { DifficultyMode.Default };
    
    /// <summary>
    /// The length of a round in seconds; the timer sound plays in each of its last TimerSoundSeconds.
    /// </summary>
    public static float RoundDuration = 60.0f;
    public static int TimerSoundSeconds = 5;
    
    public static ScoreRulesData ScoreRules = new ScoreRulesData()
    {
        PerLittleWheel = 100,
        PerMiddleWheel = 150,
        PerLargeWheel = 200,
        PerDoubleStrike = 500,
        PerTripleStrike = 1000,
        PerLuckyStrike = 300,
        PerLeftSecond = 5,
    };
    
    /// <summary>
    /// A round earns one star for each of these scores that it reaches.
    /// </summary>
    public static int[] StarScores = { 500, 1500, 3000 };
}
