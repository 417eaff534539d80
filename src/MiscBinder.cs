/*
 * Routes a few small platform services to an implementation chosen on each call from the operating
 * system string: a device id, a yes/no prompt and clipboard copy. A later matching check overrides
 * an earlier one.
 */
using UnityEngine;
using System;

/**
 * マイナーな処理（管理の手間を軽減するためだけのバインディング）
 */
public class MiscBinder {
    public interface MiscBinderImpl {
		/**
		 * UniDeviceIdを取得する。
		 * @return UniDeviceId
		 */
        string GetUId();

		/**
		 * 選択肢を表示する
		 * @return Yesならtrue
		 */
        bool QueryYN(string iMsg);

        void CopyToClipboard(string iText);
    }
    
    protected static MiscBinderImpl GetImpl() {
		MiscBinderImpl impl = null;
		if (SystemInfo.operatingSystem.Contains("Windows")) {
			impl = new MiscBinderWin();
		}
		if (SystemInfo.operatingSystem.Contains("Mac")) {
			impl = new MiscBinderMac();
		}
		if (SystemInfo.operatingSystem.Contains("iPhone")) {
			impl = new MiscBinderIOS();
		}
		if (SystemInfo.operatingSystem.Contains("Android")) {
			impl = new MiscBinderAndroid();
		}
        return impl;
	}

    public static string GetUid() {
        MiscBinderImpl impl = GetImpl();
        // On an unsupported platform the id is an empty string, QueryYN returns false and the
        // clipboard copy is skipped; a null id also becomes empty.
        if (impl == null) return string.Empty;
        var uid = impl.GetUId();
        if (uid == null) return string.Empty;
        return uid;
    }

    public static void CopyToClipboard(string iText) {
        MiscBinderImpl impl = GetImpl();
        if (impl == null) return;
        impl.CopyToClipboard(iText);
    }

    public static bool QueryYN(string iMsg) {
        MiscBinderImpl impl = GetImpl();
        if (impl == null) return false;
        return impl.QueryYN(iMsg);
    }
}
