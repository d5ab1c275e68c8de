/*
 * Holds a palette and gives a circle one of its colours at random; Default has three.
 */
using UnityEngine;

/// <summary>
/// The colours that new circles are given.
/// </summary>
public class DifficultyMode
{
	public static readonly DifficultyMode Default = new DifficultyMode(
		new Color(0.9f, 0.2f, 0.2f, 1.0f),
		new Color(0.2f, 0.8f, 0.3f, 1.0f),
		new Color(0.2f, 0.4f, 0.9f, 1.0f));
	
	private Color[] m_colors;
	
	public Color[] Colors
	{
		get{return m_colors;}
	}
	
	public DifficultyMode(params Color[] colors)
	{
		m_colors = colors;
	}
	
	public void UpdateColor(Circle c)
	{
		// Integer Random.Range excludes its maximum, so indexes run from 0 to Length - 1.
		c.SelfColor = Colors[Random.Range(0, Colors.Length)];
	}
}
