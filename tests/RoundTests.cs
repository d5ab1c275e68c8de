/*
 * Plays the main scene through WheelsController and WaitingBuffer: tapping circles, dragging
 * wheels, and firing a wheel once all its circles share a colour. It also checks scoring for plain
 * fires and strikes, the round's end, and the profile's record list. Tests force a state by
 * recolouring circles directly or calling the controllers, then read the score label and the
 * captured console.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// Wheel w is painted with the w-th colour, so uniform wheels never match each other.
    /// </summary>
    private static readonly Color[] s_palette = DifficultyMode.Default.Colors;

    private static WheelsController Round { get { return WheelsController.Instance; } }

    private static int Score { get { return int.Parse(Get<UILabel>("Score").text); } }

    /// <summary>
    /// Giving every circle of one wheel the same colour makes that wheel uniform.
    /// </summary>
    private static void Paint(int wheel, Color color)
    {
        foreach (var c in Round.Wheels[wheel].Circles) c.SelfColor = color;
    }

    [Fact]
    public void TappedCircleTakesBufferHeadAndBufferMovesUp()
    {
        Load("main");
        var buffer = WaitingBuffer.Instance.Circles;
        // The colours are recorded before the tap because the tap shifts the buffer up.
        var (head, second) = (buffer[0].SelfColor, buffer[1].SelfColor);
        var circle = Round.Wheels[1].Circles[4];
        Do("click middle4");
        Assert.Contains("sound ClickSound", output.ToString());
        // While a step is still running, a second tap finds nothing to touch and plays no click
        // sound.
        Assert.Equal("nothing to touch: middle5\n", Capture("click middle5"));
        Do("wait 0.5");
        Assert.Equal(head, circle.SelfColor);
        Assert.Equal(head, circle.SelfSprite.color);
        Assert.Equal(Vector3.one * 0.9f, circle.SelfTransform.localScale);
        Assert.Equal(second, buffer[0].SelfColor);
        Assert.Equal(buffer[1].SelfColor, buffer[1].SelfSprite.color);
        // The new last buffer slot is filled with a colour from the default palette.
        Assert.Contains(buffer[2].SelfColor, s_palette);
        Assert.False(Round.StepStarted);
        // Once the step has ended, taps are accepted again.
        Assert.Equal("sound ClickSound\n", Capture("click middle5"));
    }

    [Fact]
    public void DraggedWheelTurnsTicksAndSnapsToItsSingleAngle()
    {
        Load("main");
        // Dragging from (340, 400) to (240, 500) leaves the middle wheel at 90 degrees while held;
        // 0.3 s after release it has settled at 80 degrees.
        Do("drag middle0 340 400 240 500");
        Assert.Equal(90f, Round.Wheels[1].SelfTransform.localEulerAngles.z, 3);
        Assert.Contains("sound TikSound", output.ToString());
        Do("wait 0.3");
        Assert.Equal(80f, Round.Wheels[1].SelfTransform.localEulerAngles.z, 3);
        Assert.Null(Round.ActiveWheel);
        // A vertical drag along x 240 leaves the large wheel at 0 degrees.
        Do("drag large3 240 300 240 400", "wait 0.3");
        Assert.Equal(0f, Round.Wheels[2].SelfTransform.localEulerAngles.z);
    }

    [Fact]
    public void UniformWheelFiresScoresAndIsRefilledCircleByCircle()
    {
        Load("main");
        // Wheel 1 is uniform except circle 0, and the buffer head has the missing colour. Tapping
        // circle 0 therefore completes the wheel and starts a fire.
        Paint(1, s_palette[0]);
        Round.Wheels[1].Circles[0].SelfColor = s_palette[1];
        WaitingBuffer.Instance.Circles[0].SelfColor = s_palette[0];
        Do("click middle0", "wait 0.5");
        Assert.Contains("sound FireSound", output.ToString());
        var expected = GlobalSettings.ScoreRules.PerMiddleWheel + GlobalSettings.ScoreRules.PerLeftSecond * SessionTimer.Instance.Remaining;
        // The upper bound allows for the timer having ticked once between scoring and this reading
        // of Remaining.
        Assert.InRange(Score, expected, expected + GlobalSettings.ScoreRules.PerLeftSecond);
        Assert.True(Round.FireStarted);
        Do("wait 3");
        Assert.False(Round.FireStarted);
        Assert.All(Round.Wheels[1].Circles, c => Assert.Equal(c.SelfColor, c.SelfSprite.color));
        // After the fire the wheel is refilled one circle at a time with new colours, so it is no
        // longer uniform, and each sprite matches its circle's colour.
        Assert.Contains(Round.Wheels[1].Circles, c => c.SelfColor != s_palette[0]);
        Assert.Equal("sound ClickSound\n", Capture("click middle3"));
    }

    /// <summary>
    /// Rows: only wheel 1 uniform picks wheel 1 with no strike; wheels 0 and 2 pick 2 with a double
    /// strike; all three pick 2 with a triple strike.
    /// </summary>
    [Theory]
    [InlineData(new[] { 1 }, 1, false, false)]
    [InlineData(new[] { 0, 2 }, 2, true, false)]
    [InlineData(new[] { 0, 1, 2 }, 2, false, true)]
    public void CanFireChoosesHighestUniformWheelAndCountsStrikes(int[] uniform, int wheel, bool doubleStrike, bool tripleStrike)
    {
        Load("main", 0.1f);
        int chosen = -1;
        bool isDouble = false, isTriple = false;
        // A freshly loaded round has no uniform wheel.
        Assert.False(Round.CanFire(ref chosen, ref isDouble, ref isTriple));
        foreach (var w in uniform) Paint(w, s_palette[w]);
        Assert.True(Round.CanFire(ref chosen, ref isDouble, ref isTriple));
        Assert.Equal((wheel, doubleStrike, tripleStrike), (chosen, isDouble, isTriple));
    }

    [Fact]
    public void StrikesAddTheirRules()
    {
        Load("main", 0.1f);
        Paint(0, s_palette[0]);
        Paint(2, s_palette[2]);
        Round.TryToFire();
        // Straight after the call the score is exactly the double-strike amount, counted from
        // zero.
        Assert.Equal(GlobalSettings.ScoreRules.PerDoubleStrike, Score);
        Assert.True(Round.FireStarted);
        Load("main", 0.1f);
        // With a mode of one colour, the refilled little wheel is uniform again. The 2.5 s wait
        // therefore covers two fires plus the lucky strike, and the 10 allows for timer ticks
        // between the fires.
        Round.CurrentDifficultyMode = new DifficultyMode(s_palette[0]);
        Paint(0, s_palette[0]);
        Round.TryToFire();
        Do("wait 2.5");
        var perFire = GlobalSettings.ScoreRules.PerLittleWheel + GlobalSettings.ScoreRules.PerLeftSecond * SessionTimer.Instance.Remaining;
        Assert.InRange(Score - GlobalSettings.ScoreRules.PerLuckyStrike, 2 * perFire, 2 * perFire + 10);
    }

    [Fact]
    public void RoundEndSavesRecordAndStarsThenLoadsMenu()
    {
        // A 1.5-second round ends within the test. The triple-strike notification is its only
        // score, and the saved record shows it as 1000 with one star.
        GlobalSettings.RoundDuration = 1.5f;
        Load("main", 0.1f);
        ScoreController.Instance.Notify(InGameEvents.OnTrippleStrike, 0);
        Do("wait 1");
        Assert.Contains("sound TimerSound", output.ToString());
        Assert.Equal("1", Get<UILabel>("Time").text);
        Do("wait 0.5");
        // At the round's end every circle's collider is disabled, so no further taps register.
        Assert.All(Round.Wheels.SelectMany(w => w.Circles), c => Assert.False(c.GetComponent<Collider>().enabled));
        Assert.EndsWith("scene main_menu\n", output.ToString());
        Assert.Equal(1000, ProfileController.Instance.OwnRecords[0]);
        Assert.Equal((1, 0, 0), (ProfileController.Instance.StarsOneCount, ProfileController.Instance.StarsTwoCount, ProfileController.Instance.StarsThreeCount));
    }

    [Fact]
    public void ProfileKeepsBestRecordsHighToLowWithinItsLimit()
    {
        // Seven rounds go in, but only the five best are kept, highest first, so 100 and 50 drop
        // out. The three-star count still counts all seven rounds.
        foreach (var score in new[] { 300, 900, 600, 100, 700, 800, 50 }) ProfileController.Instance.AddRound(score, 3);
        Assert.Equal(new[] { 900, 800, 700, 600, 300 }, ProfileController.Instance.OwnRecords);
        Assert.All(ProfileController.Instance.OwnRecordsDates, d => Assert.Contains(' ', d));
        Assert.Equal(7, ProfileController.Instance.StarsThreeCount);
    }

    /// <summary>
    /// Returns only the console text that the given command appended, by remembering the length
    /// before running it.
    /// </summary>
    private string Capture(string command)
    {
        var before = output.ToString().Length;
        Do(command);
        return output.ToString().Substring(before);
    }
}
