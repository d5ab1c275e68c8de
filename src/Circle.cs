using UnityEngine;
using Actions;

/// <summary>
/// One coloured circle of a wheel or of the waiting buffer; its sprite is on the same object. Touches
/// reach it as NGUI messages and go on to the wheels controller.
/// </summary>
public class Circle : MonoBehaviour
{
	/// <summary>
	/// The scale of the circle's place.
	/// </summary>
	[SerializeField]
	private float m_size = 1.0f;
	
	public SpriteRenderer SelfSprite
	{
		get{return GetComponent<SpriteRenderer>();}
	}
	public Color SelfColor
	{
		get{return m_selfColor;}
		set{m_selfColor = value;}
	}
	private Color m_selfColor;
	/// <summary>
	/// Null for a circle of the waiting buffer.
	/// </summary>
	public Wheel SelfWheel
	{
		get{return transform.parent.GetComponent<Wheel>();}
	}
	public Transform SelfTransform
	{
		get{return transform;}
	}
	
	public void Hide()
	{
		SelfSprite.enabled = false;
	}
	
	public void Show()
	{
		SelfSprite.enabled = true;
	}
	
	public void EnableCollider()
	{
		GetComponent<Collider>().enabled = true;
	}
	
	public void DisableCollider()
	{
		GetComponent<Collider>().enabled = false;
	}
	
	public void UpdateSpriteSize()
	{
		SelfTransform.localScale = Vector3.one * m_size;
	}
	
	/// <summary>
	/// Shrinks out, then calls onFinish.
	/// </summary>
	public void PlayDestroyAnimation(EventDelegate.Callback onFinish)
	{
		Scale(SelfTransform.localScale, Vector3.zero, onFinish);
	}
	
	/// <summary>
	/// Shows its colour and grows in to the size of its place, then calls onFinish.
	/// </summary>
	public void PlayCreateAnimation(EventDelegate.Callback onFinish)
	{
		SelfSprite.color = SelfColor;
		Scale(Vector3.zero, Vector3.one * m_size, onFinish);
	}
	
	private void Scale(Vector3 from, Vector3 to, EventDelegate.Callback onFinish)
	{
		WheelsController.Instance.RunAction(Sequence.Create(
			Vector3Action.Create("localScale", SelfTransform, GlobalSettings.SingleActionDuration, from, to),
			CallFunc.Create(new System.Action(onFinish))));
	}
	
	public void OnClick()
	{
		WheelsController.Instance.Notify(InGameEvents.OnCircleClick, this);
	}
	
	public void OnDrag(Vector2 delta)
	{
		WheelsController.Instance.Notify(InGameEvents.OnCircleDrag, this);
	}
	
	public void OnPress(bool isDown)
	{
		WheelsController.Instance.Notify(isDown ? InGameEvents.OnCirclePressDown : InGameEvents.OnCirclePressUp, this);
	}
}
