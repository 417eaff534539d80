/*
 * Wraps a root GameObject and reads or writes NGUI labels and buttons found by name through
 * SGUtils.FindRecursive. A missing Self, child or component gives null, false or 0 rather than an
 * exception.
 */
using System;
using UnityEngine;

public class NGUIWidgetUtils
{
    public NGUIWidgetUtils(GameObject self)
    {
        Self = self;
    }

    public NGUIWidgetUtils(GameObject iGo, String gameObjectName)
    {
        Transform childTransform = Find(iGo.transform, gameObjectName);
        // If the named child is absent, Self stays null and every later lookup fails without
        // throwing.
        if (childTransform != null) Self = childTransform.gameObject;
    }

    public GameObject Self { get; private set; }

    public Transform Find(Transform iTransForm, String iName)
    {
        if (iTransForm == null) return null;

        GameObject lcChild = SGUtils.FindRecursive(iTransForm.gameObject, iName);
        if (lcChild != null) return lcChild.transform;

        return null;
    }

    public UIButton GetButton(String iName)
    {
        Transform findButton = null;
        if(Self != null)
        {
            findButton = Find(Self.transform, iName);
        }
        
        if (findButton == null) return null;

        return findButton.GetComponent<UIButton>();
    }

    /// <summary>
    /// Returns null when Self is missing, no child has that name, or the child has no T component.
    /// </summary>
    public T GetWidget<T>(String iName) where T : UIWidget
    {
        Transform trans = null;
        if (Self != null)
        {
            trans = Find(Self.transform, iName);
        }
        
        if (trans == null) return null;

        return trans.GetComponent<T>();
    }

    public bool SetLabelText(String iName, String iText)
    {
        // A null name fails, and null text writes an empty label.
        if (iName == null) return false;
        if (iText == null)
        {
            iText = String.Empty;
        }

        UILabel label = GetWidget<UILabel>(iName);
        if (label == null) return false;

        // Turns each two-character backslash-n sequence into a real line break.
        label.text = iText.Replace(@"\n", "\n");

        return true;
    }

    public bool SetLabelInt(String iName, int iText)
    {
        return SetLabelNumWithPrefixAndUnit(iName, iText, String.Empty, String.Empty);
    }

    public bool SetLabelLong(String iName, long iText)
    {
        return SetLabelNumWithPrefixAndUnit(iName, iText, String.Empty, String.Empty);
    }

    public bool SetLabelIntWithUnit(String iName, int iText, String iUnit)
    {
        return SetLabelNumWithPrefixAndUnit(iName, iText, String.Empty, iUnit);
    }

    public bool SetLabelLongWithUnit(String iName, long iText, String iUnit)
    {
        return SetLabelNumWithPrefixAndUnit(iName, iText, String.Empty, iUnit);
    }

    public bool SetLabelNumWithPrefix<T>(String iName, T iText, String iPrefix) where T : struct
    {
        return SetLabelNumWithPrefixAndUnit(iName, iText, iPrefix, String.Empty);
    }

    public bool SetLabelNumWithPrefixAndUnit<T>(String iName, T iText, String iPrefix, String iUnit) where T : struct
    {
        UILabel label = GetWidget<UILabel>(iName);
        if (label == null) return false;
  
        // For example, prefix "x", value 5 and unit "pt" give "x5pt".
        label.text = iPrefix + iText.ToString() + iUnit;

        return true;
    }

    public string GetLabelText(String iName)
    {
        UILabel label = GetWidget<UILabel>(iName);
        if (label == null) return null;

        return label.text;
    }

    public long GetLabelLong(String iName)
    {
        UILabel label = GetWidget<UILabel>(iName);
        if (label == null) return 0;

        long value;
        // The whole text must parse, so a label such as "1,200" yields 0.
        if (Int64.TryParse(label.text, out value))
        {
            return value;
        }

        return 0;
    }

    public int GetLabelInt(String iName)
    {
        UILabel label = GetWidget<UILabel>(iName);
        if (label == null) return 0;

        String value_str = String.Empty;
        // Only digits are kept, so "1,200G" gives 1200 and "-5" gives 5. If there are no digits,
        // or the value is beyond int range, TryParse fails and 0 is returned.
        for (int i = 0; i < label.text.Length; ++i)
        {
            char str = label.text[i];
            if (str >= '0' && str <= '9')
            {
                value_str += str;
            }
        }

        int value;
        if (Int32.TryParse(value_str, out value))
        {
            return value;
        }

        return 0;
    }
}
