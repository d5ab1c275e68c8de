/*
 * Plain data classes shaped like a friends-scores JSON reply, read by JsonFx. A user entry gets
 * its avatar by first looking up its profile and then going through the shared avatar cache.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class FacebookFriendsScores
{
	public FacebookFriendsScoresDataItem[] data;
}

[Serializable]
public class FacebookFriendsScoreApplication
{
	public string name = string.Empty;
	/// <summary>
	/// namespace is a C# keyword, so the JSON key is mapped onto another field name.
	/// </summary>
	[JsonName("namespace")]
	public string namespaceValue = string.Empty;
	public string id = string.Empty;
}

[Serializable]
public class FacebookFriendsScoresDataItem
{
	public FacebookFriendsScoresUser user;
	public int score;
	public FacebookFriendsScoreApplication application;
}

[Serializable]
public class FacebookFriendsScoresUser
{
	public string name = string.Empty;
	public string id = string.Empty;
	
	public void GetAvatarAsync(MonoBehaviour behaviour, Action<Texture2D> onFinish)
	{
		FacebookUserData.GetById(id, (data) =>
		{
			data.GetAvatarAsync(behaviour, onFinish);
		});
	}
}
