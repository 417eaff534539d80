using UnityEngine;

/// <summary>
/// Writes item names, counts, prices and times into the labels of the item cells and detail
/// dialogs. Widths are in GetByteSize units (full-width 2, half-width 1); a name that does not fit
/// ends in "…". A number after a name (40, 28) is the font size the label is set to.
/// </summary>
public class RamenLabelUtils
{
	//--------------------------------------------------
	// 共通
	//--------------------------------------------------

	/// <summary>
	/// NGUIのラベルは拡大率が文字の大きさ
	/// </summary>
	private static void setFontSize(UILabel iLabel, float iSize)
	{
		iLabel.transform.localScale = new Vector3(iSize, iSize, iLabel.transform.localScale.z);
	}

	/// <summary>
	/// Breaks iText into at most iLines lines of iWidth each; the last line is trimmed. Example:
	/// width 6, 2 lines, "abcdefghijklmn" gives "abcdef\nghij…".
	/// </summary>
	private static string toLines(string iText, int iWidth, int iLines)
	{
		string result = string.Empty;
		string rest = iText ?? string.Empty;
		for (int line = 1; line < iLines && SGUtils.GetByteSize(rest) > iWidth; line++)
		{
			int size = 0;
			int i = 0;
			while (i < rest.Length && size + SGUtils.GetByteSize(rest.Substring(i, 1)) <= iWidth)
			{
				size += SGUtils.GetByteSize(rest.Substring(i, 1));
				i++;
			}
			result += rest.Substring(0, i) + "\n";
			rest = rest.Substring(i);
		}
		return result + SGUtils.GetTrimmingText(rest, iWidth);
	}

	//--------------------------------------------------
	// アイテムのセル
	//--------------------------------------------------

	/// <summary>
	/// アイテム名（2行まで）
	/// </summary>
	public static void setLabelOfItemName2lines(UILabel iLabel, string iName, int iWidth)
	{
		iLabel.text = toLines(iName, iWidth, 2);
	}

	/// <summary>
	/// ラーメンエディタのカードのアイテム名（2行まで）
	/// </summary>
	public static void setLabelOfItemName2linesInEditor(UILabel iLabel, string iName, int iWidth = 24)
	{
		iLabel.text = toLines(iName, iWidth, 2);
	}

	/// <summary>
	/// うまさポイント
	/// </summary>
	public static void setLabelOfUmasaPoint(UILabel iLabel, long iPoint)
	{
		iLabel.text = iPoint.ToString();
	}

	/// <summary>
	/// 所持数（"x3"）。iBase is the badge behind the count, widened to the text.
	/// </summary>
	public static void setLabelOfItemHaveCount(UILabel iLabel, long iCount, UISprite iBase = null)
	{
		iLabel.color = Color.black;
		setHaveCount(iLabel, iCount, iBase);
	}

	/// <summary>
	/// 所持数（足りない時の赤字）
	/// </summary>
	public static void setLabelOfItemHaveCountRed(UILabel iLabel, long iCount, UISprite iBase = null)
	{
		iLabel.color = Color.red;
		setHaveCount(iLabel, iCount, iBase);
	}

	private static void setHaveCount(UILabel iLabel, long iCount, UISprite iBase)
	{
		iLabel.text = "x" + iCount;
		if (iBase != null)
		{
			// Text width plus half a line height on each side.
			Vector3 scale = iBase.transform.localScale;
			float width = iLabel.relativeSize.x * iLabel.transform.localScale.x + iLabel.transform.localScale.y;
			iBase.transform.localScale = new Vector3(width, scale.y, scale.z);
		}
	}

	/// <summary>
	/// アイテムの個数（"x3"）
	/// </summary>
	public static void setLabelOfItemItemCount(UILabel iLabel, long iCount)
	{
		iLabel.text = "x" + iCount;
	}

	/// <summary>
	/// だれかにプレゼントで届いたアイテム名と個数
	/// </summary>
	public static void setLabelOfDarepure(UILabel iLabel, string iName, long iCount)
	{
		iLabel.text = iName + " x" + iCount;
	}

	/// <summary>
	/// プレゼントできるようになるレベル
	/// </summary>
	public static void setLabelOfLevelLock(UILabel iLabel, long iLevel)
	{
		iLabel.text = iLevel.ToString();
	}

	//--------------------------------------------------
	// 詳細ダイアログ
	//--------------------------------------------------

	/// <summary>
	/// アイテム名（1行）
	/// </summary>
	public static void setLabelOfItemNameGlobalDialog1lines(UILabel iLabel, string iName, int iWidth)
	{
		iLabel.text = SGUtils.GetTrimmingText(iName, iWidth);
	}

	public static void setLabelOfItemNameGlobalDialog1lines40(UILabel iLabel, string iName, int iWidth)
	{
		setLabelOfItemNameGlobalDialog1lines(iLabel, iName, iWidth);
		setFontSize(iLabel, 40);
	}

	/// <summary>
	/// 説明文（データの "\n" は改行にする）
	/// </summary>
	public static void setLabelOfDescriptopnInGlobalDialog(UILabel iLabel, string iDescription)
	{
		iLabel.text = iDescription.Replace("\\n", "\n");
	}

	public static void setLabelOfDescriptopnInGlobalDialog28(UILabel iLabel, string iDescription)
	{
		setLabelOfDescriptopnInGlobalDialog(iLabel, iDescription);
		setFontSize(iLabel, 28);
	}

	/// <summary>
	/// 能力値など
	/// </summary>
	public static void setLabelOfGlobalDialogVariousParams(UILabel iLabel, long iValue)
	{
		iLabel.text = iValue.ToString();
	}

	public static void setLabelOfGlobalDialogVariousParams40(UILabel iLabel, long iValue, string iPostFix)
	{
		iLabel.text = iValue + iPostFix;
		setFontSize(iLabel, 40);
	}

	/// <summary>
	/// スープの調理時間（ミリ秒）。Zero parts are left out: 5400000 gives "1時間30分".
	/// </summary>
	public static void setLabelOfGlobalDialogSoupJikan40(UILabel iLabel, long iMillSec)
	{
		long sec = iMillSec / 1000;
		long hour = sec / 3600;
		long minute = (sec % 3600) / 60;
		long second = sec % 60;

		string text = string.Empty;
		if (hour > 0)
		{
			text += hour + SGConstants.SOUPJIKAN_UNITTEXT_HOUR;
		}
		if (minute > 0)
		{
			text += minute + SGConstants.SOUPJIKAN_UNITTEXT_MINUTES;
		}
		if (second > 0)
		{
			text += second + SGConstants.SOUPJIKAN_UNITTEXT_SECONDS;
		}
		iLabel.text = text;
		setFontSize(iLabel, 40);
	}

	/// <summary>
	/// うまさポイント
	/// </summary>
	public static void setLabelOfGlobalDialogUmasaPoint(UILabel iLabel, long iPoint)
	{
		iLabel.text = iPoint.ToString();
	}

	public static void setLabelOfGlobalDialogUmasaPoint40(UILabel iLabel, long iPoint)
	{
		setLabelOfGlobalDialogUmasaPoint(iLabel, iPoint);
		setFontSize(iLabel, 40);
	}

	/// <summary>
	/// 購入価格
	/// </summary>
	public static void setLabelOfGlobalDialogBuyPrice(UILabel iLabel, long iPrice)
	{
		iLabel.text = iPrice.ToString();
	}

	/// <summary>
	/// 仕入れ価格（個数分）
	/// </summary>
	public static void setLabelOfGlobalDialogSiirePrice(UILabel iLabel, long iPrice)
	{
		iLabel.text = iPrice.ToString();
	}

	/// <summary>
	/// 売値・コスト
	/// </summary>
	public static void setLabelOfGlobalDialogSales(UILabel iLabel, long iPrice)
	{
		iLabel.text = iPrice.ToString();
	}

	/// <summary>
	/// 入力した個数
	/// </summary>
	public static void setLabelOfGlobalDialogInputNumber(UILabel iLabel, long iNumber)
	{
		iLabel.text = iNumber.ToString();
	}

	/// <summary>
	/// 図鑑番号
	/// </summary>
	public static void setLabelOfGlobalDialogZukanNumber(UILabel iLabel, long iNumber)
	{
		iLabel.text = iNumber.ToString();
	}

	/// <summary>
	/// 所持数（"所持数" is a label of its own beside it）
	/// </summary>
	public static void setLabelOfGlobalDialogHaveCount(UILabel iLabel, long iCount)
	{
		iLabel.text = iCount.ToString();
	}

	/// <summary>
	/// 今日プレゼントできる残り回数（"あと3回"）
	/// </summary>
	public static void setLabelOfGlobalDialogPresentSendRemain(UILabel iLabel, long iRemain)
	{
		iLabel.text = SGConstants.PRESENTREMAIN_PREFIX_TEXT + iRemain + SGConstants.PRESENTREMAIN_POSTFIX_TEXT;
	}
}
