using UnityEngine;

/// <summary>
/// The round's score, by the rules of GlobalSettings.ScoreRules, shown in a label.
/// </summary>
public class ScoreController : MonoBehaviour
{
	private static ScoreController s_instance = null;
	public static ScoreController Instance
	{
		get{return s_instance;}
		private set{s_instance = value;}
	}
	
	[SerializeField]
	private UILabel m_labelScore;
	
	public int Score
	{
		get{return m_score;}
		private set
		{
			m_score = value;
			m_labelScore.text = m_score.ToString();
		}
	}
	private int m_score = 0;
	
	public void Awake()
	{
		Instance = this;
		Score = 0;
	}
	
	/// <summary>
	/// Adds the rule of e plus PerLeftSecond for each of value seconds.
	/// </summary>
	public void Notify(InGameEvents e, int value)
	{
		var rules = GlobalSettings.ScoreRules;
		var points = rules.PerLeftSecond * value;
		switch(e)
		{
		case InGameEvents.OnFireLittleWheel:
			points += rules.PerLittleWheel;
			break;
		case InGameEvents.OnFireMiddleWheel:
			points += rules.PerMiddleWheel;
			break;
		case InGameEvents.OnFireLargeWheel:
			points += rules.PerLargeWheel;
			break;
		case InGameEvents.OnDoubleStrike:
			points += rules.PerDoubleStrike;
			break;
		case InGameEvents.OnTrippleStrike:
			points += rules.PerTripleStrike;
			break;
		case InGameEvents.OnLuckyStrike:
			points += rules.PerLuckyStrike;
			break;
		}
		Score += points;
	}
}
