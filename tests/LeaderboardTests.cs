/*
 * Drives the leaderboard code directly, without its screen. It checks that the world table is read
 * and sorted, and that avatars load later through a MonoBehaviour taken from the loaded main menu
 * scene.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
    [Fact]
    public void WorldTableCreateReadsSortsAndFillsNamesAndAvatars()
    {
        Load("main_menu", 0.1f);
        // Create returns with scores and names already in place and sorted descending; textures
        // arrive later, hence the wait before checking them.
        var table = WorldLeadersTable.Create(Get<MainMenu>("MainMenu"));
        Assert.Equal(new[] { 3900, 3400, 2950, 2100, 1720, 1350 }, table.Scores);
        Assert.Equal(new[] { "Elena", "Galina", "Fyodor", "Anna", "Clara", "You" }, table.Names);
        Do("wait 0.5");
        Assert.All(table.Textures, Assert.NotNull);
    }

    [Fact]
    public void AvatarCacheDownloadsOnceForTwoCallersOfOneId()
    {
        Load("main_menu", 0.1f);
        var behaviour = Get<MainMenu>("MainMenu");
        Texture2D first = null, second = null;
        // Both requests for the same id are made from one callback. Afterwards both callers hold
        // the same texture instance, and that instance is stored in the cache under the id.
        FacebookUserData.GetById("1003", data =>
        {
            data.GetAvatarAsync(behaviour, t => first = t);
            data.GetAvatarAsync(behaviour, t => second = t);
        });
        Do("wait 0.5");
        Assert.NotNull(first);
        Assert.Same(first, second);
        Assert.Same(first, FacebookUserData.AvatarsCache["1003"]);
    }

    [Fact]
    public void AvatarOfAUserFacebookDoesNotKnowIsNeverHandedOn()
    {
        Load("main_menu", 0.1f);
        var called = false;
        // Nothing passes an avatar on for id "0", so the callback must never run.
        new FacebookFriendsScoresUser { id = "0" }.GetAvatarAsync(Get<MainMenu>("MainMenu"), t => called = true);
        Do("wait 0.2");
        Assert.False(called);
    }
}
