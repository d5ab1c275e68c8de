/*
 * Wraps Facebook SDK start-up. InitAndLogin stores a one-shot login callback and initialises the
 * SDK; when init completes it marks the SDK as initialised, publishes the install, and logs in
 * only if the player has allowed it. InitAndLoginUnsafe logs in straight after init and skips all
 * three of those steps. LoginCallback passes the result to the stored callback and then clears it.
 */
using UnityEngine;
using Facebook;

public class FacebookConnector
{
	public const string FACEBOOK_ALLOWED_KEY = "facebook_allowed";
	
	private static FacebookDelegate OnFinishLogin
	{
		get;set;
	}
	
	public static bool FacebookAlreadyInit
	{
		get;set;
	}
	
	/// <summary>
	/// The flag is just the presence of the key, so setting false deletes the key rather than
	/// storing 0.
	/// </summary>
	public static bool IsFacebookAllowed
	{
		get
		{
			return PlayerPrefs.HasKey(FACEBOOK_ALLOWED_KEY);
		}
		set
		{
			if(value)
			{
				PlayerPrefs.SetInt(FACEBOOK_ALLOWED_KEY, 1);
			}
			else
			{
				PlayerPrefs.DeleteKey(FACEBOOK_ALLOWED_KEY);
			}
		}
	}
	
	private static void OnInitComplete()
	{
		FacebookAlreadyInit = true;
		CallFBPublishInstall();
		if(IsFacebookAllowed)
		{
			FB.Login("email,publish_actions", LoginCallback);
		}
	}
	
	private static void CallFBPublishInstall()
	{
		FB.PublishInstall(PublishComplete);
	}
	
	private static void PublishComplete(FBResult result)
	{
		Debug.Log ("publish response: " + result.Text);
	}
	
	private static void LoginCallback(FBResult result)
	{
		if(OnFinishLogin != null)
		{
			OnFinishLogin(result);
			OnFinishLogin = null;
		}
	}
	
	public static void InitAndLogin(FacebookDelegate onFinish)
	{
		OnFinishLogin = onFinish;
		FB.Init(OnInitComplete);
	}
	
	public static void InitAndLoginUnsafe(FacebookDelegate onFinish)
	{
		OnFinishLogin = onFinish;
		FB.Init(OnInitCompleteUnsafe);
	}
	
	private static void OnInitCompleteUnsafe()
	{
		FB.Login("email,publish_actions", LoginCallback);
	}
}
