using System;
using Facebook;
using JsonFx.Json;

/// <summary>
/// The scores of the player and the player's friends, as Facebook gives them, high to low.
/// </summary>
public class FacebookFriendsLeaderboard
{
	public FacebookFriendsScores scores;
	
	public static void CreateAsync(Action<FacebookFriendsLeaderboard> onCreated)
	{
		FB.API("/app/scores", HttpMethod.GET, (r) =>
		{
			if (!string.IsNullOrEmpty(r.Error)) return;
			onCreated(new FacebookFriendsLeaderboard() { scores = JsonReader.Deserialize<FacebookFriendsScores>(r.Text) });
		});
	}
}
