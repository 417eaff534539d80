// Stand-in for the NGUI plug-in (2.x): UILabel, a widget showing text.
using System.Text;
using UnityEngine;

/// <summary>
/// The text may hold NGUI colour codes ([RRGGBB] ... [-]). The font can't be had, so the text is
/// measured with a full-width glyph one unit wide (half that for ASCII); lineWidth (in pixels,
/// like the label's localScale, its font size) wraps the lines.
/// </summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mLineWidth = 0;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; } }

	public override Vector2 relativeSize
	{
		get
		{
			float fontSize = Mathf.Abs(cachedTransform.localScale.x);
			float wrap = (mLineWidth > 0 && fontSize > 0f) ? mLineWidth / fontSize : 0f;
			float width = 0f, line = 0f;
			int lines = 1;
			string plain = StripCodes(mText);
			for (int i = 0; i < plain.Length; ++i)
			{
				char c = plain[i];
				if (c == '\n')
				{
					width = Mathf.Max(width, line);
					line = 0f;
					++lines;
					continue;
				}
				float w = c < 128 ? 0.5f : 1f;
				if (wrap > 0f && line > 0f && line + w > wrap)
				{
					width = Mathf.Max(width, line);
					line = 0f;
					++lines;
				}
				line += w;
			}
			width = Mathf.Max(width, line);
			return new Vector2(Mathf.Max(width, 1f), lines);
		}
	}

	/// <summary>
	/// The text without its [RRGGBB] and [-] colour codes.
	/// </summary>
	static string StripCodes(string s)
	{
		StringBuilder sb = new StringBuilder(s.Length);
		for (int i = 0; i < s.Length; ++i)
		{
			if (s[i] == '[')
			{
				if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') { i += 2; continue; }
				if (i + 7 < s.Length && s[i + 7] == ']' && IsHex(s, i + 1, 6)) { i += 7; continue; }
			}
			sb.Append(s[i]);
		}
		return sb.ToString();
	}

	static bool IsHex(string s, int start, int count)
	{
		for (int i = start; i < start + count; ++i)
		{
			if (!System.Uri.IsHexDigit(s[i])) return false;
		}
		return true;
	}
}
