/*
 * Shows a native text-input dialog and returns what the user typed. InnerShow picks a per-platform
 * implementation by matching the operating system string, calls its Exec, and rewrites certain
 * characters in the result. The public Show methods wrap it for string or integer input. The
 * Windows, Mac and iOS implementations pass the default value in a StringBuilder padded with null
 * characters, which the native call fills in place. Android calls a static Java method instead.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;

public class InputDialogBinder {
    /// <summary>
    /// Length in characters of the buffer handed to native code, with the padding computed from the
    /// default's UTF-8 byte count.
    /// </summary>
    public const int MAX_SIZE = 256;

    public interface InputDialogBinderImpl {
		/**
		 * ダイアログを表示
		 * @param iMessage 表示させたいメッセージ
		 * @param iDefValue デフォルト値
		 * @param iIsNumeric テンキー／キーボード
		 * @return 入力値
		 */
		string Exec(string iMessage, string iDefValue, bool iIsNumeric);
	}

	protected static string InnerShow(string iMessage, string iDefValue, bool iIsNumeric) {
    	InputDialogBinderImpl	impl = null;
		// The checks run in order and a later match replaces an earlier one, so a string
		// containing both "Mac" and "iPhone" would select the iOS implementation.
		if( SystemInfo.operatingSystem.Contains("Windows" ) ){
			impl = new InputDialogBinderWin();
		}
		if( SystemInfo.operatingSystem.Contains("Mac" ) ){
			impl = new InputDialogBinderMac();
		}
		if( SystemInfo.operatingSystem.Contains("iPhone" ) ){
			impl = new InputDialogBinderIOS();
		}
		if( SystemInfo.operatingSystem.Contains("Android" ) ){
			impl = new InputDialogBinderAndroid();
		}
		// With no matching platform, or a null result from Exec, callers get an empty string
		// rather than null.
		if (impl == null) return string.Empty;
    	string	ret = impl.Exec(iMessage, iDefValue, iIsNumeric);
		if (ret == null) return string.Empty;
        // Maps several characters to their fullwidth forms; for example, wave dash 〜 becomes
        // fullwidth tilde ～ and minus sign − becomes fullwidth hyphen-minus －.
        ret = ret.Replace('〜', '～');
        ret = ret.Replace('‖', '∥');
        ret = ret.Replace('−', '－');
        ret = ret.Replace('¢', '￠');
        ret = ret.Replace('£', '￡');
        ret = ret.Replace('¬', '￢');
		return ret;
	}

	public static string ShowForStrWithNumPad(string iMessage, string iDefValue, bool iNoDef = false) {
		return InnerShow(iMessage, iDefValue, true);
	}

	public static int ShowForInt(string iMessage) {
		string result = InnerShow(iMessage, string.Empty, true);
		int num;
		// An empty or unparsable result yields -1, the same value a typed -1 would give.
		if (!int.TryParse(result, out num)) {
			num = -1;
		}
		return num;
	}

	public static int ShowForInt(string iMessage, int iDefValue) {
		string result = InnerShow(iMessage, iDefValue.ToString(), true);
		int num;
		if (!int.TryParse(result, out num)) {
			num = -1;
		}
		return num;
	}

	public static string ShowForStr(string iMessage, string iDefValue) {
		return InnerShow(iMessage, iDefValue, false);
	}
}

/**
 * Windows
 */
public class InputDialogBinderWin : InputDialogBinder.InputDialogBinderImpl {
    [DllImport("InputDialog")]
    private static extern void Show(string iMessage, StringBuilder ioValue, int iValueLen, int iValueSize, bool iIsNumeric);

	public string Exec(string iMessage, string iDefValue, bool iIsNumeric) {
        Encoding enc = Encoding.UTF8;
        int iValueLen = enc.GetByteCount(iDefValue);
        // For a default of "12" the byte count is 2, so 254 null characters are appended and the
        // builder starts 256 characters long. Its Capacity, which is at least that length, is
        // passed as the buffer size.
        StringBuilder sbuilder = new StringBuilder(iDefValue + new string('\0', InputDialogBinder.MAX_SIZE - iValueLen));
        
        Show(iMessage, sbuilder, iValueLen, sbuilder.Capacity, iIsNumeric);


		return sbuilder.ToString();
	}
}

/**
 * Mac, Unity 4.5 からは、Xcode プロジェクトであっても dylib の読み込みは失敗する模様
 */
public class InputDialogBinderMac : InputDialogBinder.InputDialogBinderImpl {
    [DllImport("InputDialogMac")]
    private static extern void test();

    [DllImport("InputDialogMac")]
    private static extern void show(string iMessage, StringBuilder ioValue, int iValueLen, int iValueSize, bool iIsNumeric);

	public string Exec(string iMessage, string iDefValue, bool iIsNumeric) {
        Encoding enc = Encoding.UTF8;
        int iValueLen = enc.GetByteCount(iDefValue);
        StringBuilder sbuilder = new StringBuilder(iDefValue + new string('\0', InputDialogBinder.MAX_SIZE - iValueLen));

        show(iMessage, sbuilder, iValueLen, sbuilder.Capacity, iIsNumeric);

		return sbuilder.ToString();
	}
}

/**
 * iOS
 */
public class InputDialogBinderIOS : InputDialogBinder.InputDialogBinderImpl {
    [DllImport ("__Internal")]
	private static extern void Show(string iMessage, StringBuilder ioValue, int iValueLen, int iValueSize, bool iIsNumeric);

	public string Exec(string iMessage, string iDefValue, bool iIsNumeric) {
		Encoding enc = Encoding.UTF8;
        int iValueLen = enc.GetByteCount(iDefValue);
        StringBuilder sbuilder = new StringBuilder(iDefValue + new string('\0', InputDialogBinder.MAX_SIZE - iValueLen));     

        Show(iMessage, sbuilder, iValueLen, sbuilder.Capacity, iIsNumeric);

		return sbuilder.ToString();
	}
}

/**
 * Android
 */
public class InputDialogBinderAndroid : InputDialogBinder.InputDialogBinderImpl {
	public string Exec(string iMessage, string iDefValue, bool iIsNumeric) {
		AndroidJavaClass lDialog = new AndroidJavaClass("jp.minotra.unity.Dialog");	
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// The current activity is read from the UnityPlayer class and passed as the first argument
		// to the Java Show method.
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		return lDialog.CallStatic<string>("Show", currentActivity, iMessage, iDefValue, iIsNumeric);
	}
}
