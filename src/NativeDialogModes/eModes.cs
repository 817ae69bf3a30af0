/*
 * Two native dialog modes; WEBVIEW_DIALOG_MODE is 0 and therefore the enum's default value.
 */
namespace NativeDialogModes {
    public enum eModes {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG,
    }
}
