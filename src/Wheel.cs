using UnityEngine;
using System;
using Actions;

/// <summary>
/// A ring of circles turning about the world origin.
/// </summary>
public class Wheel : MonoBehaviour
{
	[SerializeField]
	private Circle[] m_circles;
	
	protected ActionManager m_actionManager = null;
	
	public Circle[] Circles
	{
		get{return m_circles;}
	}
	public Transform SelfTransform
	{
		get{return transform;}
	}
	/// <summary>
	/// The turn from one circle's place to the next.
	/// </summary>
	public float SingleAngle
	{
		get{return 360.0f / m_circles.Length;}
	}
	
	public int IndexOf(Circle c)
	{
		return Array.IndexOf(m_circles, c);
	}
	
	public void RunAction(Actions.Action action)
	{
		if(m_actionManager == null)
		{
			m_actionManager = gameObject.AddComponent<ActionManager>();
		}
		m_actionManager.RunAction(action);
	}
}
