/*
 * Yes/no prompt. Load instantiates the prefab from Resources, parents it, sets its message and
 * attaches both handlers. Each button handler raises its event and then destroys the dialog
 * object.
 */
using UnityEngine;
using System;

public class YesNoDialog : MonoBehaviour
{
	public event Action OnButtonYes = null;
	public event Action OnButtonNo = null;
	
	[SerializeField]
	private UILabel m_labelMessage = null;
	
	[SerializeField]
	private UIButton m_buttonNo = null;
	
	[SerializeField]
	private UIButton m_buttonYes = null;
	
	public string MessageText
	{
		get
		{
			return LabelMessage.text;
		}
		set
		{
			LabelMessage.text = value;
		}
	}
	
	public UIButton ButtonNo
	{
		get{return m_buttonNo;}
	}
	
	public UIButton ButtonYes
	{
		get{return m_buttonYes;}
	}
	
	public UILabel LabelMessage
	{
		get{return m_labelMessage;}
	}
	
	public void Start()
	{
		// On iPhone the two buttons swap places.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Vector3 swapPosition = ButtonNo.transform.localPosition;
			ButtonNo.transform.localPosition = ButtonYes.transform.localPosition;
			ButtonYes.transform.localPosition = swapPosition;
		}		
		// Start runs after Load has parented the dialog, so this reset puts it at the parent's
		// origin at unit scale.
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
	}
	
	public void OnButtonYesHandler()
	{
		if(OnButtonYes != null)
		{
			OnButtonYes();
		}
		Destroy(gameObject);
	}
	
	public void OnButtonNoHandler()
	{
		if(OnButtonNo != null)
		{
			OnButtonNo();
		}
		Destroy(gameObject);
	}
	
	public static YesNoDialog Load(Transform parent, string message, Action onButtonNo, Action onButtonYes)
	{
		// The prefab's root object must carry a YesNoDialog component, or GetComponent finds
		// nothing here.
		YesNoDialog yesNoDialog = (Instantiate(Resources.Load("yes_no_dialog")) as GameObject).GetComponent<YesNoDialog>();
		yesNoDialog.transform.parent = parent;
		yesNoDialog.MessageText = message;
		yesNoDialog.OnButtonNo += onButtonNo;
		yesNoDialog.OnButtonYes = onButtonYes;
		return yesNoDialog;
	}
}
