/// <summary>
/// One link of a fire: its circle is destroyed, takes a new colour and is created again, then the next
/// link runs on the next circle of the wheel; the last link tells the controller the fire is over.
/// </summary>
public class FireData
{
	public static int CurrentCircleIndex
	{
		get;
		set;
	}
	public FireData Next
	{
		get;
		set;
	}
	private Circle m_circle = null;
	
	public void Prepare(Circle c)
	{
		m_circle = c;
	}
	
	public void Apply()
	{
		m_circle.PlayDestroyAnimation(() =>
		{
			WheelsController.Instance.CurrentDifficultyMode.UpdateColor(m_circle);
			m_circle.PlayCreateAnimation(() =>
			{
				if(Next != null)
				{
					CurrentCircleIndex++;
					Next.Prepare(m_circle.SelfWheel.Circles[CurrentCircleIndex]);
					Next.Apply();
				}
				else
				{
					WheelsController.Instance.Notify(InGameEvents.OnFireWheelFinish, this);
				}
			});
		});
	}
}
