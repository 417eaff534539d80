/*
 * Deprecated alias that adds nothing, passing its GameObject straight to NGUIWidgetUtils.
 */
using System;
using UnityEngine;

[Obsolete("\"DialogUtils\" is Deprecated. use \"NGUIWidgetUtils\"")]
public class DialogUtils : NGUIWidgetUtils
{
    public DialogUtils(GameObject self)
        : base(self)
    {
    }
}
