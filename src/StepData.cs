using UnityEngine;
using System;

/// <summary>
/// One circle's part of a step: it is hidden, takes its new colour and is shown again.
/// </summary>
public class StepData
{
	private Circle m_circle;
	private Color m_color;
	private Action<Circle> m_hide;
	private Action<Circle> m_show;
	
	/// <summary>
	/// hide may be null for a circle that stays in sight.
	/// </summary>
	public StepData(Circle circle, Color color, Action<Circle> hide, Action<Circle> show)
	{
		m_circle = circle;
		m_color = color;
		m_hide = hide;
		m_show = show;
	}
	
	public void Apply()
	{
		if(m_hide != null)
		{
			m_hide(m_circle);
		}
		m_circle.SelfColor = m_color;
		m_show(m_circle);
	}
}
