// Stand-in for the NGUI interface kit: the widgets, button, slider and touch state that the game's scripts use.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback m_callback;

    public EventDelegate(Callback callback) { m_callback = callback; }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToArray()) d.m_callback();
    }
}

public class UIWidget : MonoBehaviour
{
    public float alpha { get; set; } = 1f;

    internal override string Describe() { return "alpha=" + alpha.ToString("0.##"); }
}

public class UILabel : UIWidget
{
    public string text = "";

    internal override string Describe() { return "\"" + text + "\" " + base.Describe(); }
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    internal override string Describe() { return (mainTexture is Texture2D t ? "texture of " + t.data.Length + " bytes " : "") + base.Describe(); }
}

public class UISlider : MonoBehaviour
{
    private float m_value;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>Setting the value runs the onChange list.</summary>
    public float value
    {
        get { return m_value; }
        set { m_value = value; EventDelegate.Execute(onChange); }
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnClick() { EventDelegate.Execute(onClick); }
}

public static class UICamera
{
    /// <summary>Set by the player loop from the typed touches.</summary>
    public static Vector2 lastTouchPosition;
}
