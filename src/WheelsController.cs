/*
 * Drives the wheel puzzle. Circle input events arrive through Notify and turn into drags that
 * rotate a wheel, taps that run a step, or holds that briefly block input. After a drag the wheel
 * snaps to its nearest slot. After a step finishes, TryToFire checks whether any wheel has all its
 * circles in one colour and starts a fire on it; a finished fire checks again, so fires can chain.
 * The DragStarted, StepStarted, NormalizationStarted and FireStarted flags keep these phases
 * apart. Circle colliders are turned off while an animation runs and back on when it ends.
 */
using UnityEngine;
using System;
using Actions;

public partial class WheelsController : MonoBehaviour
{
	/// <summary>
	/// Keeps the first controller assigned. A later Awake replaces it only once that controller
	/// compares equal to null, as a destroyed Unity object does.
	/// </summary>
	private static WheelsController s_instance = null;
	public static WheelsController Instance
	{
		get
		{
			return s_instance;
		}
		private set
		{
			if(s_instance == null)
			{
				s_instance = value;
			}
		}
	}
	
	[SerializeField]
	private Wheel[] m_wheels;
	[SerializeField]
	private Camera m_currentUICamera;
	
	[SerializeField]
	private AudioSource m_clickSound;
	[SerializeField]
	private AudioSource m_fireSound;
	[SerializeField]
	private AudioSource m_tikSound;
	
	public bool FireStarted
	{
		get{return m_fireStarted;}
		private set{m_fireStarted = value;}
	}
	private bool m_fireStarted = false;
	public bool DragStarted
	{
		get{return m_dragStarted;}
		private set{m_dragStarted = value;}
	}
	private bool m_dragStarted = false;
	private Vector3 PrevDragAngleWithSound
	{
		get;set;
	}
	public Wheel ActiveWheel
	{
		get{return m_activeWheel;}
		private set{m_activeWheel = value;}
	}
	private Wheel m_activeWheel = null;
	public Circle ActiveCircle
	{
		get{return m_activeCircle;}
		private set{m_activeCircle = value;}
	}
	private Circle m_activeCircle = null;
	public Wheel[] Wheels
	{
		get{return m_wheels;}
	}
	private float WheelStartAngle
	{
		get{return m_wheelStartAngle;}
		set{m_wheelStartAngle = value;}
	}
	private float m_wheelStartAngle = 0.0f;
	public bool NormalizationStarted
	{
		get{return m_normalizationStarted;}
		private set{m_normalizationStarted = value;}
	}
	private bool m_normalizationStarted = false;
	public bool StepStarted
	{
		get{return m_stepStarted;}
		private set{m_stepStarted = value;}
	}
	private bool m_stepStarted = false;
	/// <summary>
	/// Counts the step operations still outstanding. Each finishing animation or resize decrements
	/// it, and any set to zero ends the step.
	/// </summary>
	private int StepDataCounter
	{
		get{return m_stepDataCounter;}
		set
		{
			m_stepDataCounter = value;
			if(m_stepDataCounter == 0)
			{
				FinishStep();
			}
		}
	}
	private int m_stepDataCounter = 0;
	public AudioSource ClickSound
	{
		get{return m_clickSound;}
	}
	public AudioSource FireSound
	{
		get{return m_fireSound;}
	}
	public AudioSource TikSound
	{
		get{return m_tikSound;}
	}
	private StepData[] CurrentStepData
	{
		get{return m_stepData;}
		set{m_stepData = value;}
	}
	private StepData[] m_stepData = null;
	public DifficultyMode CurrentDifficultyMode
	{
		get{return m_currentDifficultyMode;}
		set{m_currentDifficultyMode = value;}
	}
	private DifficultyMode m_currentDifficultyMode = null;
	
	protected ActionManager m_actionManager = null;
	private FireData[] CurrentFireData
	{
		get{return m_fireData;}
		set{m_fireData = value;}
	}
	private FireData[] m_fireData = null;
	private bool JustFinishedFire
	{
		get;
		set;
	}
	private int PrevWheelNumber
	{
		get;
		set;
	}
	
	public void PlayClickSound()
	{
		ClickSound.Play();
	}
	public void PlayFireSound()
	{
		SessionTimer.Instance.TimerSound.Stop();
		FireSound.Play();
	}
	/// <summary>
	/// Hold and unhold block all circles for one action duration, then unblock them.
	/// </summary>
	public void Notify(InGameEvents e, object sender)
	{
		Circle c = null;
		switch(e)
		{
		case InGameEvents.OnCircleClick:
			c = (Circle)sender;
			StartStep(c);
			break;
		case InGameEvents.OnCircleDrag:
			if(!DragStarted)
			{
				c = (Circle)sender;
				StartDrag(c);
			}
			break;
		case InGameEvents.OnCirclePressDown:
			break;
		case InGameEvents.OnCirclePressUp:
			if(DragStarted)
			{
				FinishDrag();
			}
			break;
		case InGameEvents.OnHoldCircle:
			DisableCirclesColliders();
			RunAction(Sequence.Create(
				Nop.Create(GlobalSettings.SingleActionDuration),
				CallFunc.Create(() => {EnableCirclesColliders();})));
			break;
		case InGameEvents.OnUnholdCircle:
			DisableCirclesColliders();
			RunAction(Sequence.Create(
				Nop.Create(GlobalSettings.SingleActionDuration),				
				CallFunc.Create(() => {EnableCirclesColliders();})));
			break;
		case InGameEvents.OnFireWheelFinish:
			EnableCirclesColliders();
			FinishFire();
			break;
		}
	}

	public void Awake()
	{
		Instance = this;
		CurrentDifficultyMode = GlobalSettings.DifficultyModes[0];
		SetStartColors();
	}
	
	public void SetStartColors()
	{
		for(var i = 0; i < Wheels.Length; i++)
		{
			Wheels[i].transform.localEulerAngles = Vector3.zero;
		}
		ForeachCircles((Circle c) => {SetStartColor(c);});
		ForeachCircles((Circle c) => {c.SelfSprite.color = c.SelfColor;});
	}
	
	public void LateUpdate()
	{
		UpdateDrag();
		// Ticks only when the timer sound is silent or muted, no tick is already playing, and the
		// wheel has moved more than a quarter of Wheels[2].SingleAngle since the last tick. For
		// example, with SingleAngle 30 a tick needs more than 7.5 degrees.
		if(!SessionTimer.Instance.TimerSound.isPlaying || SessionTimer.Instance.MuteTimer)
		{
			if(ActiveWheel != null && (DragStarted || NormalizationStarted))
			{
				if(!TikSound.isPlaying && Vector3.Distance(PrevDragAngleWithSound, ActiveWheel.SelfTransform.localEulerAngles) > Wheels[2].SingleAngle * 0.25f)
				{
					PrevDragAngleWithSound = ActiveWheel.SelfTransform.localEulerAngles;
					TikSound.Play();
				}
			}
		}
		if(ActiveWheel != null)
		{
			// Runs every frame while a wheel is active, including during the snap after a drag, so
			// that wheel's circles keep counter-rotating.
			NormalizeCircles(ActiveWheel.Circles);
		}
	}
	
	private void SetStartColor(Circle c)
	{
		// Colours circles by thirds of the wheel using integer division. With 10 circles the
		// cut-offs are 3 and 6, so indices 0-2, 3-5 and 6-9 get colours 0, 1 and 2.
		if(c.SelfWheel.IndexOf(c) < c.SelfWheel.Circles.Length / 3)
		{
			c.SelfColor = DifficultyMode.Default.Colors[0];
		}
		else if(c.SelfWheel.IndexOf(c) < c.SelfWheel.Circles.Length * 2 / 3)
		{
			c.SelfColor = DifficultyMode.Default.Colors[1];
		}
		else
		{
			c.SelfColor = DifficultyMode.Default.Colors[2];
		}
	}
	
	private void StartDrag(Circle c)
	{
		if(!StepStarted && !NormalizationStarted)
		{			
			DragStarted = true;
			ActiveCircle = c;
			ActiveWheel = c.SelfWheel;
			PrevDragAngleWithSound = ActiveWheel.SelfTransform.localEulerAngles;
			Vector2 touchPositionInWorld = m_currentUICamera.ScreenToWorldPoint(UICamera.lastTouchPosition);
			// Stores the wheel angle plus the touch angle, and UpdateDrag subtracts the current
			// touch angle from it. On the first frame the wheel keeps its rotation; after that it
			// follows the finger.
			WheelStartAngle = ActiveWheel.SelfTransform.localEulerAngles.z + GetAngleC(touchPositionInWorld, Vector2.up, Vector2.zero);
		}
	}
	
	private void FinishDrag()
	{	
		NormalizeWheel(ActiveWheel);
		ActiveCircle = null;
		DragStarted = false;
	}
	
	/// <summary>
	/// Finds the angle at c between ca and cb by the law of cosines, in degrees from 0 to 360. With
	/// b straight up and c at the origin, it is measured clockwise from up. For example, a=(1,0)
	/// gives cos 0, which is 90 degrees; a=(-1,0) also gives 90, which is mirrored to 270. A touch
	/// exactly at c gives 0/0, which is NaN.
	/// </summary>
	private float GetAngleC(Vector2 a, Vector2 b, Vector2 c)
	{
		float bcLength = Vector2.Distance(b, c);
		float acLength = Vector2.Distance(a, c);
		float abLength = Vector2.Distance(a, b);
		float cosAngleC = (0.5f * (bcLength * bcLength + acLength * acLength - abLength * abLength)) / (bcLength * acLength);
		float angle = Mathf.Acos(cosAngleC);
		if(a.x < 0.0f)
		{
			angle = 2.0f * Mathf.PI - angle;
		}
		return angle * Mathf.Rad2Deg;
	}
	
	private void UpdateDrag()
	{
		if(DragStarted)
		{
			Vector2 touchPositionInWorld = m_currentUICamera.ScreenToWorldPoint(UICamera.lastTouchPosition);
			float angle = GetAngleC(touchPositionInWorld, Vector2.up, Vector2.zero);
			// Skips frames where the angle is NaN and leaves the wheel where it was.
			if(!float.IsNaN(angle))
			{
				Vector3 localEulerAngle = new Vector3(0.0f, 0.0f, WheelStartAngle - angle);
				ActiveWheel.SelfTransform.localEulerAngles = localEulerAngle;
			}
		}
	}
	
	private void NormalizeCircles(Circle[] circles)
	{
		// Each circle spins by a quarter of the wheel angle times the circle count, with the
		// direction alternating by index. For example, a wheel at 30 degrees with 8 circles gives
		// 60 for even and -60 for odd circles, and Wheels[2] adds 7.5 to both (67.5 and -52.5).
		float angleWheel = ActiveWheel.SelfTransform.localEulerAngles.z * circles.Length * 0.25f;
		Vector3 eulerAngleEven = Vector3.forward;
		Vector3 eulerAngleOdd = Vector3.back;
		Vector3 eulerAngleSupple = new Vector3(0.0f, 0.0f, 7.5f);
		if(ActiveWheel == Instance.Wheels[2])
		{
			eulerAngleEven = eulerAngleEven * angleWheel + eulerAngleSupple;
			eulerAngleOdd = eulerAngleOdd * angleWheel + eulerAngleSupple;
		}
		else
		{
			eulerAngleEven = eulerAngleEven * angleWheel;
			eulerAngleOdd = eulerAngleOdd * angleWheel;
		}
		for(var i = 0; i < circles.Length; i++)
		{
			if(i % 2 == 0)
			{
				circles[i].SelfTransform.localEulerAngles = eulerAngleEven;
			}
			else
			{
				circles[i].SelfTransform.localEulerAngles = eulerAngleOdd;
			}
		}
	}
	
	private void NormalizeWheels()
	{
		for(var i = 0; i < Wheels.Length; i++)
		{
			NormalizeWheel(Wheels[i]);
		}
	}
	
	private void NormalizeWheel(Wheel w)
	{		
		NormalizationStarted = true;
		// Snaps to the nearest multiple of SingleAngle. With SingleAngle 30, a z of 44 rounds to
		// 30 and a z of 46 rounds to 60.
		var rotation = Mathf.RoundToInt(w.SelfTransform.localEulerAngles.z / w.SingleAngle) * w.SingleAngle;
		DisableCirclesColliders();
		// ActiveWheel is cleared only after the rotation ends, so LateUpdate keeps turning its
		// circles and ticking until the snap is done.
		w.RunAction(Sequence.Create(
			LocalRotateTo.Create(GlobalSettings.SingleActionDuration, rotation),
			CallFunc.Create(() => {NormalizationStarted = false;}),
			CallFunc.Create(() => {ActiveWheel = null;}),
			CallFunc.Create(() => {EnableCirclesColliders();})));
	}
	
	private void ForeachCircles(Action<Circle> circleHandler)
	{
		Wheel currentWheel = null;
		for(var i = 0; i < Wheels.Length; i++)
		{
			currentWheel = Wheels[i];
			for(var j = 0; j < currentWheel.Circles.Length; j++)
			{
				circleHandler(currentWheel.Circles[j]);
			}
		}
	}
	
	private void DisableCirclesColliders()
	{
		ForeachCircles((Circle c) => {c.DisableCollider();});
	}
	
	private void EnableCirclesColliders()
	{
		ForeachCircles((Circle c) => {c.EnableCollider();});
	}
	
	public void HideColors()
	{
		ForeachCircles((Circle c) => {c.SelfSprite.color = GlobalSettings.DefaultCircleColor;});
		// Buffer circles are recoloured too. Only sprite colours change, so SelfColor survives for
		// ShowColors to restore.
		for(var i = 0; i < WaitingBuffer.Instance.Count; i++)
		{
			WaitingBuffer.Instance.Circles[i].SelfSprite.color = GlobalSettings.DefaultCircleColor;
		}
	}
	
	public void ShowColors()
	{
		ForeachCircles((Circle c) => {c.SelfSprite.color = c.SelfColor;});
		for(var i = 0; i < WaitingBuffer.Instance.Count; i++)
		{
			WaitingBuffer.Instance.Circles[i].SelfSprite.color = WaitingBuffer.Instance.Circles[i].SelfColor;
		}
	}
	
	private void StartStep(Circle c)
	{
		if(!DragStarted && !NormalizationStarted)
		{
			MakeStep(c);
		}
	}
	
	private void MakeStep(Circle c)
	{
		PlayClickSound();
		ActiveCircle = c;
		ActiveWheel = c.SelfWheel;
		StepStarted = true;
		PrepareStep();
		DisableCirclesColliders();
		// Both branches end in ApplyStep, which applies the current step data in array order.
		if(GlobalSettings.SkipDestroyingAnimation)
		{
			ApplyStep();
		}
		else
		{
			c.PlayDestroyAnimation(ApplyStep);
		}
	}
	
	private void FinishStep()
	{
		ActiveCircle = null;
		ActiveWheel = null;
		StepStarted = false;
		EnableCirclesColliders();
		// A step may leave a wheel in one colour, so every finished step checks for a fire.
		TryToFire();
	}
	
	public void ApplyStep()
	{
		for(var i = 0; i < m_stepData.Length; i++)
		{			
			m_stepData[i].Apply();
		}
	}
	
	private static void HideCircle(Circle c)
	{
		c.Hide();
	}
	
	private void ShowCircleAnimated(Circle c)
	{
		c.Show();
		c.UpdateSpriteSize();
		// Here the counter drops only after the create animation ends, whereas UpdateCircleSize
		// and ShowBufferCircle drop it at once.
		c.PlayCreateAnimation(() => {StepDataCounter--;});
	}
	
	private void UpdateCircleSize(Circle c)
	{
		c.UpdateSpriteSize();
		StepDataCounter--;
	}
	
	private void PrepareFire()
	{
		// Builds a chain of FireData, one per circle. It is built from the end backwards so each
		// Next already exists when it is linked; the last Next stays unset.
		CurrentFireData = new FireData[ActiveWheel.Circles.Length];
		CurrentFireData[CurrentFireData.Length - 1] = new FireData();
		for(var i = CurrentFireData.Length - 2; i >= 0; i--)
		{
			CurrentFireData[i] = new FireData()
			{
				Next = CurrentFireData[i + 1]
			};
		}
		CurrentFireData[0].Prepare(ActiveWheel.Circles[0]);
	}
	
	public void StartFire(Wheel w)
	{
		if(!DragStarted && !StepStarted && !FireStarted)
		{
			PlayFireSound();
			FireStarted = true;
			ActiveWheel = w;
			DisableCirclesColliders();
			// MakeFire runs after one action duration. The colliders stay off until Notify
			// receives OnFireWheelFinish.
			RunAction(Sequence.Create(
				Nop.Create(GlobalSettings.SingleActionDuration),
				CallFunc.Create(() => {MakeFire();})));
		}
	}
	
	private void FinishFire()
	{
		if(FireStarted)
		{
			FireStarted = false;
			// JustFinishedFire is true only during this TryToFire call. So a lucky strike needs
			// the next fire to start immediately on the same wheel index.
			PrevWheelNumber = Array.IndexOf(Instance.Wheels, ActiveWheel);
			ActiveWheel = null;
			JustFinishedFire = true;
			TryToFire();
			JustFinishedFire = false;
		}
	}
	
	private static void HideBufferCircle(Circle c)
	{
		c.Hide();
	}
	
	private void ShowBufferCircle(Circle c)
	{
		c.Show();
		c.UpdateSpriteSize();
		CurrentDifficultyMode.UpdateColor(c);
		c.SelfSprite.color = c.SelfColor;
		WaitingBuffer.Instance.AnimateStep();
		StepDataCounter--;
	}
	public void MakeFire()
	{		
		if(ActiveWheel == Wheels[0])
		{
			// Wheels 0 and 1 score as little and middle, and any other wheel scores as large; each
			// is reported with the remaining session time.
			ScoreController.Instance.Notify(InGameEvents.OnFireLittleWheel, SessionTimer.Instance.Remaining);
		}
		else if(ActiveWheel == Wheels[1])
		{
			ScoreController.Instance.Notify(InGameEvents.OnFireMiddleWheel, SessionTimer.Instance.Remaining);
		}
		else
		{
			ScoreController.Instance.Notify(InGameEvents.OnFireLargeWheel, SessionTimer.Instance.Remaining);
		}
		FireData.CurrentCircleIndex = 0;
		PrepareFire();
		CurrentFireData[0].Apply();
	}
	
	public void TryToFire()
	{
		if(!FireStarted)
		{
			var wheel = 0;
			var doubleStrike = false;
			var trippleStrike = false;
			if(CanFire(ref wheel, ref doubleStrike, ref trippleStrike))
			{
				// Double and triple strike are exclusive because they come from one count; a lucky
				// strike can be reported alongside either.
				if(doubleStrike)
				{
					ScoreController.Instance.Notify(InGameEvents.OnDoubleStrike, 0);
				}
				else if(trippleStrike)
				{
					ScoreController.Instance.Notify(InGameEvents.OnTrippleStrike, 0);
				}
				if(JustFinishedFire && PrevWheelNumber == wheel){
					ScoreController.Instance.Notify(InGameEvents.OnLuckyStrike, 0);
				}
				StartFire(Wheels[wheel]);
			}
		}
	}
	
	public bool CanFire(ref int wheel, ref bool doubleStrike, ref bool trippleStrike)
	{
		var sameWheelCount = (byte)0;
		var wheelWasChoosed = false;
		// Scans from the last wheel, so the highest-index uniform wheel is chosen while every
		// uniform wheel is still counted. For example, if wheels 0 and 2 are uniform, the result
		// is wheel 2 with doubleStrike. A one-circle wheel always counts, and wheel keeps its
		// input value when none qualify.
		for(var i = Wheels.Length - 1; i >= 0; i--)
		{
			var canFireByThis = true;
			var firstCircleColor = Wheels[i].Circles[0].SelfColor;
			for(var j = 1; j < Wheels[i].Circles.Length && canFireByThis; j++)
			{
				if(Wheels[i].Circles[j].SelfColor != firstCircleColor)
				{
					canFireByThis = false;
				}
			}
			if(canFireByThis)
			{
				sameWheelCount++;
				if(!wheelWasChoosed)
				{
					wheel = i;
					wheelWasChoosed = true;
				}
			}
		}
		doubleStrike = sameWheelCount == 2;
		trippleStrike = sameWheelCount == 3;
		return wheelWasChoosed;
	}
	
	public void RunAction(Actions.Action action)
	{
		if(m_actionManager == null)
		{
			// The ActionManager is created on first use and reused after that.
			m_actionManager = gameObject.AddComponent<ActionManager>();
		}
		m_actionManager.RunAction(action);
	}
}
