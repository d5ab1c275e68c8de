/*
 * Checks the high-scores screen end to end: records saved in the profile fill the own-records
 * page, the slider fades between the own, friends and world pages, and each page picks its normal,
 * no-Facebook or no-internet panel from login state and whether the local server is reachable.
 * Each test starts from the fresh, logged-out profile the base class sets up, so results depend
 * only on the steps shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HighScoresTests : GameTest
{
    private static HighScoresController Screen { get { return Get<HighScoresController>("HighScores"); } }

    [Fact]
    public void ShowsOwnRecordsWithDatesAndLightsLampsByStarCounts()
    {
        ProfileController.Instance.AddRound(800, 2);
        ProfileController.Instance.AddRound(1200, 2);
        ProfileController.Instance.AddRound(300, 1);
        Load("high_scores");
        // Five record labels are filled highest score first; slots beyond the three saved rounds
        // stay as empty strings.
        Assert.Equal(new[] { "1200", "800", "300", "", "" }, Screen.LabelValues.Select(l => l.text));
        // A stored date has a space in it, and the label shows only the text before the first
        // space.
        Assert.Equal(ProfileController.Instance.OwnRecordsDates[0].Split(' ')[0], Screen.LabelDates[0].text);
        Assert.Matches(@"^\d\d\.\d\d\.\d{4}$", Screen.LabelDates[2].text);
        // With rounds of two, two and one stars, the three lamp sprites come out fully lit, fully
        // lit and dark.
        Assert.Equal(new[] { 1f, 1f, 0f }, Screen.SpritesLampLight.Select(l => l.alpha));
    }

    [Fact]
    public void SliderFadesPagesAndPicksEachTablePanel()
    {
        Load("high_scores");
        // At slider value 0.45 only the friends page shows, at half alpha, while the own and world
        // pages are fully transparent.
        Do("slide Slider 0.45");
        Assert.Equal((0f, 0.5f, 0f), (Screen.WidgetSelfRecords.alpha, Screen.WidgetFriendsRecords.alpha, Screen.WidgetWorldRecords.alpha), new Tolerance());
        Assert.True(Screen.FriendsNoFacebook.activeSelf && !Screen.FriendsNormal.activeSelf && !Screen.FriendsNoInternet.activeSelf);
        Do("slide Slider 0.75");
        Assert.Equal(0f, Screen.SpritesLampLight[0].alpha);
        // The proxy is switched to the unreachable port before reloading, so the world page is
        // checked on a screen loaded while offline.
        Online(false);
        Load("high_scores");
        Do("slide Slider 1");
        Assert.Equal(1f, Screen.WidgetWorldRecords.alpha);
        Assert.True(Screen.WorldNoInternet.activeSelf && !Screen.WorldNormal.activeSelf && !Screen.WorldNoFacebook.activeSelf);
        // Offline, the Facebook button opens the no-internet message and does not log in.
        Do("click Facebook");
        Assert.NotNull(Player.Find("NoInternetMessage"));
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void FriendsAndWorldTablesFillFromStandInsAfterConnectingFacebook()
    {
        Load("high_scores");
        // The one-second wait leaves time for the login and the score requests to the local server
        // to finish.
        Do("click Facebook", "wait 1");
        Assert.Equal(new[] { "Anna", "Clara", "You", "Boris", "Dmitri" }, Screen.FriendsNames.Select(l => l.text));
        Assert.Equal(new[] { "2100", "1720", "1350", "800", "450" }, Screen.FriendsValues.Select(l => l.text));
        Assert.All(Screen.FriendAvatars, a => Assert.NotNull(a.mainTexture));
        Do("slide Slider 1");
        Assert.True(Screen.WorldNormal.activeSelf);
        // The world table has six rows, so the seventh name label stays empty and its avatar has
        // no texture.
        Assert.Equal(new[] { "Elena", "Galina", "Fyodor", "Anna", "Clara", "You", "" }, Screen.WorldNames.Take(7).Select(l => l.text));
        Assert.Equal(new[] { "3900", "3400", "2950", "2100", "1720", "1350" }, Screen.WorldValues.Take(6).Select(l => l.text));
        Assert.All(Screen.WorldAvatars.Take(6), a => Assert.NotNull(a.mainTexture));
        Assert.Null(Screen.WorldAvatars[6].mainTexture);
    }

    [Fact]
    public void WorldTableThatFailsToLoadLeavesThePageEmptyWithoutError()
    {
        Load("high_scores");
        // The proxy is cut only after the screen has loaded. The world page still opens its normal
        // panel, its table request fails, and the rows stay empty with no line containing "error:"
        // printed.
        Online(false);
        Do("click Facebook", "wait 0.5", "slide Slider 1");
        Assert.True(Screen.WorldNormal.activeSelf);
        Assert.Equal("", Screen.WorldNames[0].text);
        Assert.DoesNotContain("error:", output.ToString());
    }

    [Fact]
    public void BackReturnsToMenu()
    {
        Load("high_scores");
        Do("click Back", "wait 0.1");
        // Scene changes appear on the captured console as lines of the form "scene <name>".
        Assert.EndsWith("scene main_menu\n", output.ToString());
    }

    /// <summary>
    /// Compares three alphas by the sum of their absolute differences: (0, 0.50003, 0) against (0,
    /// 0.5, 0) gives 3e-5, which is below 1e-4, so they count as equal.
    /// </summary>
    private class Tolerance : System.Collections.Generic.IEqualityComparer<(float, float, float)>
    {
        public bool Equals((float, float, float) x, (float, float, float) y) { return System.Math.Abs(x.Item1 - y.Item1) + System.Math.Abs(x.Item2 - y.Item2) + System.Math.Abs(x.Item3 - y.Item3) < 1e-4; }
        /// <summary>
        /// Every tuple gets the same hash, so only Equals decides whether two tuples match.
        /// </summary>
        public int GetHashCode((float, float, float) obj) { return 0; }
    }
}
