using System.Linq;
using UnityEngine;

/// <summary>
/// Counts the round down; at zero the round's score and stars go to the profile and the main menu
/// loads.
/// </summary>
public class SessionTimer : MonoBehaviour
{
	private static SessionTimer s_instance = null;
	public static SessionTimer Instance
	{
		get{return s_instance;}
		private set{s_instance = value;}
	}
	
	[SerializeField]
	private AudioSource m_timerSound;
	[SerializeField]
	private UILabel m_labelRemaining;
	[SerializeField]
	private bool m_muteTimer = false;
	
	private float m_time = 0.0f;
	
	public AudioSource TimerSound
	{
		get{return m_timerSound;}
	}
	public bool MuteTimer
	{
		get{return m_muteTimer;}
	}
	/// <summary>
	/// Whole seconds left, rounded up.
	/// </summary>
	public int Remaining
	{
		get{return Mathf.CeilToInt(m_time);}
	}
	
	public void Awake()
	{
		Instance = this;
		m_time = GlobalSettings.RoundDuration;
		m_labelRemaining.text = Remaining.ToString();
	}
	
	/// <summary>
	/// The timer sound plays once at each of the last TimerSoundSeconds.
	/// </summary>
	public void Update()
	{
		if(m_time <= 0.0f)
		{
			return;
		}
		var before = Remaining;
		m_time -= Time.deltaTime;
		m_labelRemaining.text = Remaining.ToString();
		if(Remaining != before && Remaining <= GlobalSettings.TimerSoundSeconds && !MuteTimer)
		{
			TimerSound.Play();
		}
		if(m_time <= 0.0f)
		{
			FinishRound();
		}
	}
	
	private void FinishRound()
	{
		WheelsController.Instance.gameObject.SendMessage("DisableCirclesColliders");
		var score = ScoreController.Instance.Score;
		ProfileController.Instance.AddRound(score, GlobalSettings.StarScores.Count(s => score >= s));
		Loader.LoadMainMenu();
	}
}
