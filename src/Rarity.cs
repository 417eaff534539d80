/*
 * Shows a rarity number as a single star sprite whose name ends in that number.
 */
using UnityEngine;

/// <summary>
/// レアリティ(★N形式)の表示を管理するクラス
/// </summary>
public class Rarity
{

    NGUIWidgetUtils utils;

    UISprite starSprite;
    public Rarity(NGUIWidgetUtils iUtils)
    {
        utils = iUtils;
        starSprite = utils.GetWidget<UISprite>("Star");
        if (starSprite == null)
        {
            NetLog.Log.e( "Error Starが必要です(★★★形式から★N形式へ)" );
        }


    }

    public int Value
    {

        get{
            string lSpriteName = starSprite.spriteName;
            // Reads only the last character, so only values 0 through 9 round-trip. int.Parse
            // throws if that character is not a digit.
            return int.Parse(lSpriteName.Substring(lSpriteName.Length - 1, 1));
           
        }
        set
        {
            // Without the Star widget, assignments are ignored.
            if (starSprite != null)
            {
                starSprite.spriteName = "kyo_icon_rare" + value;
            }
        }
    }
}
