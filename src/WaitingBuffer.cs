using UnityEngine;

/// <summary>
/// The circles waiting to be placed; the head is the next colour a tapped circle takes.
/// </summary>
public class WaitingBuffer : MonoBehaviour
{
	private static WaitingBuffer s_instance = null;
	public static WaitingBuffer Instance
	{
		get{return s_instance;}
		private set{s_instance = value;}
	}
	
	[SerializeField]
	private Circle[] m_circles;
	
	public Circle[] Circles
	{
		get{return m_circles;}
	}
	public int Count
	{
		get{return m_circles.Length;}
	}
	
	public void Awake()
	{
		Instance = this;
		for(var i = 0; i < Count; i++)
		{
			DifficultyMode.Default.UpdateColor(Circles[i]);
		}
		AnimateStep();
	}
	
	/// <summary>
	/// Shows each circle's colour after the buffer has moved up a place.
	/// </summary>
	public void AnimateStep()
	{
		for(var i = 0; i < Count; i++)
		{
			Circles[i].SelfSprite.color = Circles[i].SelfColor;
		}
	}
}
