/*
 * Pairs a ramen name text with a soup category ID; both are set once by the constructor and are
 * read-only from outside.
 */
using UnityEngine;

public class ItemRamenName : RamenBaseItem
{
    private string nameTxt_; // ラーメンを名前を表す部分
    private string soupCid_; // ラーメンの種類を表す部分

    public string NameText
    {
        get { return this.nameTxt_; }
        private set { nameTxt_ = value; }
    }
    public string SoupCategoryId
    {
        get { return this.soupCid_; }
        private set { soupCid_ = value; }
    }

    public ItemRamenName(string iNameTxt, string iSoupCid) : base()
    {
        NameText = iNameTxt;
        SoupCategoryId = iSoupCid;
    }
}
