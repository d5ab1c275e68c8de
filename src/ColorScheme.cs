/*
 * Groups seven Unity colors: a main color, four button states, text and background.
 */
using UnityEngine;

public struct ColorScheme
{
    public Color MainColor;
    public Color ButtonNormal;
    public Color ButtonHover;
    public Color ButtonPressed;
    public Color ButtonDisabled;
    public Color Text;
    public Color Background;
}
