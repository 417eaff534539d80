using System.Text;

/// <summary>
/// The characters that a shop or owner name may hold: those of Shift_JIS (code page 932), the set
/// that InputDialogBinder already maps its input into. Anything else (emoji, other scripts, the
/// wave dash and its kin before mapping) is an NG character.
/// </summary>
public class RamenChars
{
	private static Encoding sjis_;

	private static Encoding Sjis
	{
		get
		{
			if (sjis_ == null)
			{
				// This runtime keeps its code pages apart until they are registered.
				Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
				sjis_ = Encoding.GetEncoding("shift_jis");
			}
			return sjis_;
		}
	}

	/// <summary>
	/// A character counts when it comes back unchanged through Shift_JIS; a character it lacks
	/// turns into '?' or a look-alike.
	/// </summary>
	private static bool IsRamenChar(char iChar)
	{
		string lChar = iChar.ToString();
		return Sjis.GetString(Sjis.GetBytes(lChar)) == lChar;
	}

	/// <summary>
	/// 使えない文字が含まれているか
	/// </summary>
	public static bool IsExistNGChar(string iStr)
	{
		for (int i = 0; i < iStr.Length; i++)
		{
			if (!IsRamenChar(iStr[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 使えない文字を取り除く
	/// </summary>
	public static string FilterRamenChars(string iStr)
	{
		StringBuilder lBuilder = new StringBuilder(iStr.Length);
		for (int i = 0; i < iStr.Length; i++)
		{
			if (IsRamenChar(iStr[i]))
			{
				lBuilder.Append(iStr[i]);
			}
		}
		return lBuilder.ToString();
	}
}
