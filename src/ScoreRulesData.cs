/// <summary>
/// Eight int score amounts; an unset struct has every field at zero.
/// </summary>
public struct ScoreRulesData
{
    public int PerLittleWheel;
    public int PerMiddleWheel;
    public int PerLargeWheel;
    public int PerDoubleStrike;
    public int PerTripleStrike;
    public int PerLuckyStrike;
    public int PerTrafficLights;
    public int PerLeftSecond;
}
