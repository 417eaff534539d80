using UnityEngine;

/// <summary>
/// MiscBinder for desktop players. Stand-in for the native side: the device id is the engine's
/// device identifier, the clipboard is the engine's copy buffer, and there is no native yes/no
/// dialog, so a query answers no.
/// </summary>
public class MiscBinderWin : MiscBinder.MiscBinderImpl
{
	public string GetUId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public bool QueryYN(string iMsg)
	{
		NetLog.Log.d("MiscBinder.QueryYN ", iMsg);
		return false;
	}

	public void CopyToClipboard(string iText)
	{
		GUIUtility.systemCopyBuffer = iText;
	}
}
