/*
 * Turns HTML font tags into UILabel color markup: closing tags become [-] and opening tags with a
 * six-digit hex color become that hex in brackets.
 */
using System;
using System.Text.RegularExpressions;

public class SGRegEx
{
	public static string HTMLtoUILabelTextWithColor( string motoHTML ) {
	
		string xString = motoHTML;

		//</font>を[-]に変換
		String outputEndTag = @"</[fF][oO][nN][tT]\s*>";
		xString = Regex.Replace( xString, outputEndTag, "[-]" );
		
		//<font color="#FF7F00">を[FF7F00]に変換
		String outputStartTag = @"<[fF][oO][nN][tT][^>]\s*[cC][oO][lL][oO][rR]=\s*""#([0-9a-fA-F]{6})"" *>";
		var ParsedTags = Regex.Matches( xString, outputStartTag, RegexOptions.IgnoreCase );
		foreach( Match pt in ParsedTags ) {
			NetLog.Log.d( pt.Value + ":" + pt.Groups[1].Value ); 
			// pt.Value is used as a pattern, so every identical tag in the string is replaced in
			// this one pass.
			xString = Regex.Replace( xString, pt.Value, "[" + pt.Groups[1].Value + "]" );
		}
		
		NetLog.Log.d( "outText=" + xString );
		return xString;
	}
}
