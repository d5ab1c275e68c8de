/*
 * Holds a Facebook user's id, name and picture, and loads avatar textures. GetById asks the Graph
 * API for a name and a 200x200 picture. GetAvatarAsync downloads that picture once per id into a
 * static cache that every instance shares. Requests for an id that is still downloading are queued
 * as callbacks, which the download runs when it finishes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using JsonFx.Json;

[Serializable]
public class FacebookUserData
{
	public string id = string.Empty;	
	public string name = string.Empty;
	public FacebookUserPicture picture;
	
	[JsonIgnore]
	public static Dictionary<string, Texture2D> AvatarsCache
	{
		get;set;
	}
	
	private static List<Action<Texture2D>> OnTexturesLoadingFinish
	{
		get;
		set;
	}
	
	public static void GetById(string id, Action<FacebookUserData> onFinish)
	{
		FB.API(id + "?fields=name,picture.width(200),picture.height(200)", HttpMethod.GET, (r) => 
		{
			// On an error the callback is never called, so the caller gets no result at all.
			if (!string.IsNullOrEmpty(r.Error)) return;
			var data = JsonReader.Deserialize<FacebookUserData>(r.Text);
			onFinish(data);
		});
	}
	
	public void GetAvatarAsync(MonoBehaviour behaviour, Action<Texture2D> onFinish) 
	{
		if(AvatarsCache == null)
		{
			AvatarsCache = new Dictionary<string, Texture2D>();
			OnTexturesLoadingFinish = new List<Action<Texture2D>>();
		}
		if(!AvatarsCache.ContainsKey(id))
		{
			// A null entry marks this id as downloading, so later requests are queued instead of
			// starting a second download.
			AvatarsCache.Add(id, null);
			behaviour.StartCoroutine(GetAvatarAsync(picture.data.url, (tex) => 
			{
				if(AvatarsCache.ContainsKey(id) && AvatarsCache[id] == null)
				{
					AvatarsCache[id] = tex;
				}
				onFinish(tex);
				// The loop runs backwards because a matching queued callback removes itself from
				// this list while it runs.
				for(var i = OnTexturesLoadingFinish.Count - 1; i >= 0; i--)
				{
					OnTexturesLoadingFinish[i](tex);
				}
			}));
		}
		else
		{
			if(AvatarsCache[id] == null)
			{
				var idCopy = id;
				Action<Texture2D> queued = null;
				queued = (tex) => 
				{
					// Queued callbacks fire on every finished download, so this matches the
					// texture against this id's cached one, and leaves the queue once it has.
					if(tex == AvatarsCache[idCopy])
					{
						OnTexturesLoadingFinish.Remove(queued);
						onFinish(tex);
					}
				};
				OnTexturesLoadingFinish.Add(queued);
			}
			else
			{
				onFinish(AvatarsCache[id]);
			}
		}
	}
	
	public IEnumerator GetAvatarAsync(string url, Action<Texture2D> onFinish)
	{		
		WWW www = new WWW(url);
	    yield return www;
		onFinish(www.texture);
	}	
}
