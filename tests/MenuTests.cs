/*
 * Covers the scenes around play. These include the Facebook start screen, the loading screen's
 * logo choice and timing, the main menu's buttons and links (offline and online), the Facebook
 * connect button, and the yes/no dialog. The captured console output is read for scene loads, URLs
 * and Facebook responses.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FacebookScreenLogsInWhenAllowedThenOpensLoading()
    {
        // The flag is set before the scene loads so that the Facebook start screen tries to log
        // in.
        FacebookConnector.IsFacebookAllowed = true;
        Load("facebook_loading");
        Assert.True(FB.IsLoggedIn);
        Assert.Contains("publish response: ", output.ToString());
        Assert.Contains("scene loading", output.ToString());
    }

    [Fact]
    public void FacebookScreenWithoutServerOpensLoadingWithoutLogin()
    {
        // With the server unreachable the screen still moves on to loading, just without a login.
        Online(false);
        FacebookConnector.IsFacebookAllowed = true;
        Load("facebook_loading");
        Assert.False(FB.IsLoggedIn);
        Assert.Contains("scene loading", output.ToString());
    }

    /// <summary>
    /// The orientation flag and screen size pick one logo: portrait at 480x800 gets the middle
    /// logo, portrait at 1000x1600 the large one, and landscape at 480x800 the small one.
    /// </summary>
    [Theory]
    [InlineData(1, 480, 800, "MiddleLogo")]
    [InlineData(1, 1000, 1600, "LargeLogo")]
    [InlineData(0, 480, 800, "SmallLogo")]
    public void LoadingScreenFitsLogoFadesInAndLoadsMenuOnce(int vertical, int width, int height, string logo)
    {
        // With a one-second loading duration, the logo is mid-fade 0.2 s in, the text is mid-fade
        // about 0.7 s in, and the menu is loaded by about 1.2 s.
        GlobalSettings.LoadingScreenDuration = 1f;
        PlayerPrefs.SetInt(Options.ORIENTATION_VERTICAL_KEY, vertical);
        Do("screen " + width + " " + height);
        Load("loading", 0.2f);
        // Exactly one of the three logo objects may exist in the scene.
        Assert.Equal(new[] { logo }, new[] { "SmallLogo", "MiddleLogo", "LargeLogo" }.Where(n => Player.Find(n) != null));
        var loader = Get<Loader>("Loader");
        Assert.InRange(loader.Logo.color.a, 0.3f, 0.7f);
        Assert.Equal(0f, loader.Text.color.a);
        Do("wait 0.5");
        Assert.InRange(loader.Text.color.a, 0.3f, 0.9f);
        Assert.DoesNotContain("scene main_menu", output.ToString());
        Do("wait 0.5");
        // Checking for a single match makes sure the menu is requested only once, not once per
        // frame after the duration ends.
        Assert.Single(Regex.Matches(output.ToString(), "scene main_menu"));
    }

    [Fact]
    public void HeldMouseSkipsLoadingScreen()
    {
        // The mouse is already held down when the scene loads, and that alone is enough to skip
        // straight to the menu.
        Do("mouse down");
        Load("loading", 0.1f);
        Do("mouse up");
        Assert.Contains("scene main_menu", output.ToString());
    }

    [Fact]
    public void MenuButtonsLoadPlayAndHighScores()
    {
        Load("main_menu");
        Do("click Play", "wait 0.1");
        // The trailing newline tells the game scene "main" apart from "main_menu".
        Assert.Contains("scene main\n", output.ToString());
        Load("main_menu");
        Do("click HighScores", "wait 0.1");
        Assert.Contains("scene high_scores", output.ToString());
    }

    [Fact]
    public void LinksOpenOnlineAndShowNoInternetMessageOffline()
    {
        Load("main_menu");
        Do("click Site", "click MoreGames");
        Assert.Contains("url http://studio.example/?page_id=25", output.ToString());
        Assert.Contains("url https://play.google.com/", output.ToString());
        // While online, the links open without showing the no-internet message; the menu is then
        // reloaded with the proxy cut.
        Assert.Null(Player.Find("NoInternetMessage"));
        Online(false);
        Load("main_menu");
        Do("click Site");
        Assert.NotNull(Player.Find("NoInternetMessage"));
    }

    [Fact]
    public void ConnectFacebookLogsInThenSendsFriendRequest()
    {
        Load("main_menu");
        // The first click logs in and allows Facebook without sending anything. The second click
        // sends an app request that lists id 1002 as a recipient.
        Do("click Facebook");
        Assert.True(FB.IsLoggedIn);
        Assert.True(FacebookConnector.IsFacebookAllowed);
        Assert.DoesNotContain("app request", output.ToString());
        Do("click Facebook");
        Assert.Matches("app request response: .*\"to\":\\[\"1002\"", output.ToString());
    }

    [Fact]
    public void YesNoDialogShowsMessageAndRunsEachHandlerOnce()
    {
        Load("main_menu");
        int yes = 0, no = 0;
        // The third argument runs on No and the fourth on Yes, as the counters show. The dialog is
        // gone after either click, and each handler runs once per click.
        var dialog = YesNoDialog.Load(Player.Find("MainMenu").transform, "Leave?", () => no++, () => yes++);
        Do("wait 0.1");
        Assert.Equal("Leave?", Get<UILabel>("Message").text);
        Do("click Yes", "wait 0.1");
        Assert.Equal((1, 0), (yes, no));
        Assert.Null(Player.Find("YesNoDialog"));
        YesNoDialog.Load(Player.Find("MainMenu").transform, "Leave?", () => no++, () => yes++);
        Do("wait 0.1", "click No", "wait 0.1");
        Assert.Equal((1, 1), (yes, no));
        Assert.Null(Player.Find("YesNoDialog"));
    }
}
