/*
 * Implicit values are 0 and 1; the default is WEBVIEW_DIALOG_MODE.
 */
namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG
    }
}
