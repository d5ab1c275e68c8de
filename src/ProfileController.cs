using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's best scores, high to low, with their dates, and the rounds that earned one, two and
/// three stars; all kept in PlayerPrefs.
/// </summary>
public class ProfileController
{
    public const int RECORDS_COUNT = 5;
    public const string RECORD_KEY = "own_record_";
    public const string RECORD_DATE_KEY = "own_record_date_";
    public const string STARS_KEY = "stars_";
    
    private static ProfileController s_instance = null;
    
    public static ProfileController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ProfileController();
            }
            
            return s_instance;
        }
    }
    
    /// <summary>
    /// 0 where there is no record.
    /// </summary>
    public int[] OwnRecords
    {
        get { return Enumerable.Range(0, RECORDS_COUNT).Select(i => PlayerPrefs.GetInt(RECORD_KEY + i)).ToArray(); }
    }
    
    /// <summary>
    /// "date time" strings, beside OwnRecords.
    /// </summary>
    public string[] OwnRecordsDates
    {
        get { return Enumerable.Range(0, RECORDS_COUNT).Select(i => PlayerPrefs.GetString(RECORD_DATE_KEY + i)).ToArray(); }
    }
    
    public int StarsOneCount { get { return PlayerPrefs.GetInt(STARS_KEY + 1); } }
    
    public int StarsTwoCount { get { return PlayerPrefs.GetInt(STARS_KEY + 2); } }
    
    public int StarsThreeCount { get { return PlayerPrefs.GetInt(STARS_KEY + 3); } }
    
    /// <summary>
    /// A round's end: its score takes its place among the records, the lowest dropping out past
    /// RECORDS_COUNT, and its stars are counted.
    /// </summary>
    public void AddRound(int score, int stars)
    {
        var records = OwnRecords.ToList();
        var dates = OwnRecordsDates.ToList();
        var place = records.FindIndex(r => score > r);
        
        if (place >= 0)
        {
            records.Insert(place, score);
            dates.Insert(place, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
            
            for (int i = place; i < RECORDS_COUNT; i++)
            {
                PlayerPrefs.SetInt(RECORD_KEY + i, records[i]);
                PlayerPrefs.SetString(RECORD_DATE_KEY + i, dates[i]);
            }
        }
        
        if (stars > 0)
        {
            PlayerPrefs.SetInt(STARS_KEY + stars, PlayerPrefs.GetInt(STARS_KEY + stars) + 1);
        }
    }
}
