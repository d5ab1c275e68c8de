/*
 * One leaderboard row: a score and its Facebook user id.
 */
using System;
using JsonFx.Json;

[Serializable]
public class WorldLeadersTableRow
{
	public int Value;
	public string User = string.Empty;
}
