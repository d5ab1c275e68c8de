using System;
using System.IO;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class WorldLeadersTable
{
	public const string URL = "http://leaderboards.example/leaderboards/get_records.php?game=gears";
	
	[JsonIgnore]
	public string[] Names
	{
		get;private set;
	}
	[JsonIgnore]
	public Texture2D[] Textures
	{
		get;private set;
	}
	[JsonIgnore]
	public int[] Scores
	{
		get;private set;
	}

	public List<WorldLeadersTableRow> Data;

	public static WorldLeadersTable Create(MonoBehaviour behaviour)
	{
		WebRequest request = WebRequest.Create(URL);
		using WebResponse response = request.GetResponse();
		Stream dataStream = response.GetResponseStream();		
		using StreamReader reader = new StreamReader(dataStream);
		string responseFromServer = reader.ReadToEnd();
		reader.Close();
		response.Close();
		
		var result = JsonReader.Deserialize<WorldLeadersTable>(responseFromServer);
		PrepareTableToUsing(behaviour, result);
		return result;
	}
	
	private static void PrepareTableToUsing(MonoBehaviour behaviour, WorldLeadersTable result)
	{
		// Sorts descending by Value. List.Sort is not stable, so rows with equal scores may come
		// out in any order.
		result.Data.Sort(
			delegate(WorldLeadersTableRow x, WorldLeadersTableRow y)
			{
				if (x.Value == y.Value)
				{
					return 0;
				}
				else if (x.Value > y.Value)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}
		);
		var playersCount = result.Data.Count;
		result.Names = new string[playersCount];
		result.Textures = new Texture2D[playersCount];
		result.Scores = new int[playersCount];
		for(int i = 0; i < playersCount; i++)
		{
			// A per-iteration copy is needed because the lambdas run later, and a captured loop
			// variable would hold its final value by then.
			int index = i;
			// Names and Textures stay null until these callbacks run, and they stay null if the
			// lookup fails.
			FacebookUserData.GetById(result.Data[i].User, (data) => 
			{
				result.Names[index] = data.name;
				data.GetAvatarAsync(behaviour, (tex) => 
				{
					result.Textures[index] = tex;
				});
			});
			result.Scores[index] = result.Data[index].Value;
		}
	}
	
	public static IEnumerator CreateAsync(MonoBehaviour behaviour, Action<WorldLeadersTable> onCreated)
	{
        WWW www = new WWW(URL);
        yield return www;
		// A failed download passes null to the caller instead of a table.
		if (!string.IsNullOrEmpty(www.error))
		{
			onCreated(null);
			yield break;
		}
		var result = JsonReader.Deserialize<WorldLeadersTable>(www.text);
		PrepareTableToUsing(behaviour, result);
		onCreated(result);
	}
}
