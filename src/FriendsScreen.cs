using UnityEngine;

/// <summary>
/// Invites the player's friends through Facebook's friend selector.
/// </summary>
public class FriendsScreen : MonoBehaviour
{
	public void CallAppRequestAsFriendSelector()
	{
		FB.AppRequest("Come and play with me!", "Invite your friends", (result) =>
		{
			Debug.Log ("app request response: " + result.Text);
		});
	}
}
