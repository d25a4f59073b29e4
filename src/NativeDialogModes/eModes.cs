using UnityEngine;

// Enum options for NCMBiOSNativeDialogController Mode option
namespace NativeDialogModes
{
	// WEBVIEW_DIALOG_MODE opens a in-app WebView to perform the sharing, FAST_APP_SWITCH_SHARE_DIALOG switches between the current app and Facebook / Twitter
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		/// <summary>
		/// Takes the value 1, following the explicit 0 above.
		/// </summary>
		FAST_APP_SWITCH_SHARE_DIALOG,
	};
}
