/*
 * Loads every avatar part from its URL as a Sprite under a new AvatarBase sprite, then orders,
 * positions and reveals them. Parts are ordered by a number taken from the tail of each file name.
 * The constructor sorts the URL list by that number and starts one load per URL. OnReady counts
 * the loads down, collects the sprites, and once all have returned sorts them back into URL order
 * and shows them. The static helpers turn the same part number into a Z value and into sort
 * comparisons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// アバター読み込みクラス
/// </summary>
public class AvatarLoader
{
    /// <summary>
    /// Scene Root found at construction; used as the parent when none is given.
    /// </summary>
    private Root FRoot;
    private List<string> FUrls;
    /// <summary>
    /// Loads still outstanding. The constructor raises it once per load and OnReady lowers it; zero
    /// means every load has returned.
    /// </summary>
    private int FLoadedCount;
    private OnLoaded FOnLoaded;
    private bool FForce;
    /// <summary>
    /// Becomes false on the first failed part and never resets; with FForce false this keeps the
    /// sprites hidden.
    /// </summary>
    private bool FSuccess;


    private const int CReplaceIndex12    = 100;
    private const int CReplaceIndex10    = 70;
    private const int CEyesIndex            = 14;
    private const float CZScale             = 1f;

    /// <summary>
    /// 読み込み終了時のイベントの型
    /// </summary>
    /// <param name="iLoader"></param>
    /// <param name="iSuccess"></param>
    public delegate void OnLoaded(AvatarLoader iLoader, bool iSuccess);

    /// <summary>
    /// アバターに使用するURLからパーツ番号を算出する
    /// </summary>
    /// <param name="iURL">URL。ファイル名に、「アバターパーツ番号_uv_宝箱フラグ_」の形式を含むこと</param>
    /// <returns>パーツ番号</returns>
    public static int GetNumberRaw(string iURL)
    {
        int ret = 0;
        // Strips one extension, or two when running on mobile, before reading the number.
        int l = 1 + (APIBase.EXEC_ON_MOBILE ? 1 : 0);

        for (int i = 0; i < l; i++)
        {
            int j = iURL.LastIndexOf('.');
            if (j > -1)
            {
                iURL = iURL.Substring(0, j);
            }
        }
        int q = iURL.Length;
        // Needs more than 7 characters and a '_' just before the last two digits. For example
        // "abcdefg_03" gives 3. Any other shape gives 0.
        if (q > 7)
        {
            if (!int.TryParse(iURL.Substring(q - 2, 2), out ret)) { ret = 0; }
            if (iURL.Substring((q - 3), 1) != "_") { ret = 0; }
        }
        return ret;
    }

    /// <summary>
    /// アバターに使用するURLから、整理番号を算出する
    /// </summary>
    /// <param name="iURL">URL。ファイル名に、「アバターパーツ番号_uv_宝箱フラグ_」の形式を含むこと</param>
    /// <returns>整理番号</returns>
    public static int GetNumber(string iURL)
    {
        // Query parameters are cut first so they do not hide the file name's tail. Raw number 12
        // becomes 100 and 10 becomes 70, and all other values pass through.
        iURL = URLs.CutParam(iURL);
        int ret = GetNumberRaw(iURL);
        switch (ret)
        {
            case 12:
                ret = CReplaceIndex12;
                break;
            case 10:
                ret = CReplaceIndex10;
                break;
        }
        return ret;
    }

    /// <summary>
    /// アバターに使用するURLから、Ｚを算出する
    /// </summary>
    /// <param name="iURL">URL。ファイル名に、「アバターパーツ番号_uv_宝箱フラグ_」の形式を含むこと</param>
    /// <returns>Ｚ値</returns>
    public static float CalcZIndex(string iURL)
    {
        return CalcZIndex(GetNumber(iURL));
    }
    /// <summary>
    /// アバター用に整理番号からＺを算出する
    /// </summary>
    /// <param name="iNo">整理番号</param>
    /// <returns>Ｚ値</returns>
    public static float CalcZIndex(int iNo)
    {
        // Numbers of 70 and above are packed down by tens past 17. For example 70 maps to 18 and
        // gives Z 9, 100 maps to 21 and gives Z 12, and a plain 14 gives Z 5.
        if (iNo >= CReplaceIndex10)
        {
            iNo = ((iNo - CReplaceIndex10) / 10) + 1 + 17;
        }
        return (iNo - 10 + 1) * CZScale;
    }

    /// <summary>
    /// アバターに使用するURL比較用関数
    /// </summary>
    /// <param name="i1">URL１</param>
    /// <param name="i2">URL２</param>
    /// <returns>結果</returns>
    public static long SortURL(string i1, string i2)
    {
        // Never returns 0; equal numbers compare as -1.
        return (GetNumber(i1) >= GetNumber(i2)) ? -1 : 1;
    }

    public class URLSorter : IComparer<string>
    {
        /// <summary>
        /// Sorts in descending part number, so the highest-numbered URL comes first.
        /// </summary>
        public int Compare(string i1, string i2)
        {
            int l1 = GetNumber(i1);
            int l2 = GetNumber(i2);
            if (l1 == l2)
            {
                return 0;
            }
            return ((l1 >= l2) ? -1 : 1);
        }
    }

    /// <summary>
    /// アバターのスプライトのソート関数
    /// </summary>
    public class SpriteSorter : IComparer<Sprite>
    {
        private AvatarLoader iOwner;

        public SpriteSorter(AvatarLoader iAvatarLoader)
        {
            iOwner = iAvatarLoader;
        }

        /// <summary>
        /// Ranks each sprite by the index of its Url in FUrls, with the last match winning. A
        /// sprite whose Url is not found gets index 0. A higher index sorts earlier, so unmatched
        /// sprites end up last. Because FUrls is sorted by descending number, the sprites end up in
        /// ascending part number.
        /// </summary>
        public int Compare(Sprite i1, Sprite i2)
        {
            int l1 = 0;
            int l2 = 0;
            for (int i = 0; i < iOwner.FUrls.Count; i++)
            {
                if (i1.Url == iOwner.FUrls[i])
                {
                    l1 = i;
                }
                if (i2.Url == iOwner.FUrls[i])
                {
                    l2 = i;
                }
            }

            if (l1 == l2)
            {
                return 0;
            }
            return ((l1 <= l2) ? 1 : -1);
        }
    }

    public static int SetZByPartNumber(float iBaseZ, Sprite iPart)
    {
        return 0;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="iAvatar">生成対象のアバター</param>
    /// <param name="iAvatarParent">アバターオブジェクトの生成位置。nullだとRootの下に生成</param>
    /// <param name="iUrls">生成に使用するURL</param>
    /// <param name="iForce">アバターの合成時にエラーがあってもスプライトを表示するか</param>
    /// <param name="iOnLoaded">アバター読み込み終了のイベント</param>
    public AvatarLoader(Avatar iAvatar, Sprite iAvatarParent, List<string> iUrls, bool iForce, OnLoaded iOnLoaded)
    {
        // With a null parent, AvatarBase is created under the scene Root.
        FRoot = (Root)UnityEngine.Object.FindObjectOfType(typeof(Root));
        if (null == iAvatarParent) { iAvatarParent = FRoot; }
        AvatarBase = Sprite.Create(iAvatarParent, 0,string.Empty);       
        AvatarBase.name = "AvatarBase";
        AvatarBase.transform.localScale = Vector3.one;
        AvatarBase.transform.localPosition = Vector3.zero;
        
        this.Owner = iAvatar;
        this.FUrls = iUrls;
        this.FForce = iForce;
        this.Sprites = new List<Sprite>();
        this.FOnLoaded = iOnLoaded;
        this.FLoadedCount = 0;
        this.FSuccess = true;

        // Sorts the caller's list in place. SpriteSorter later reads this same list, so the order
        // must hold until loading ends.
        FUrls.Sort(new URLSorter());

		// With an empty list no load starts and the constructor raises no event itself.
		for (int i = 0; i < FUrls.Count; i++)
		{
			SWFLoader.LoadSWF(AvatarBase.gameObject, FUrls[i], OnReady,string.Empty, 1);
			FLoadedCount++;

		}
    }

    /// <summary>
    /// 生成されたスプライトのリスト
    /// </summary>
    public List<Sprite> Sprites {
        get;
        private set;
    }

    /// <summary>
    /// スプライトの読み込み完了後に最終的に格納されるオブジェクトのバージョン
    /// </summary>
    public Sprite AvatarBase { 
        get;
        private set;
    }

    /// <summary>
    /// スプライトを保持するAvatarオブジェクト
    /// </summary>
    public Avatar Owner { 
        get;
        private set; 
    }

    /// <summary>
    /// 全て読み込み終わっていたら完了イベントを投げる
    /// </summary>
    private void CheckLoadComplete()
    {
        if (FLoadedCount < 1)
        {
            if (FOnLoaded != null) FOnLoaded(this, true);
        }
    }

    /// <summary>
    /// Each failure invokes FOnLoaded(false) without a null check, and can do so more than once.
    /// The final success call happens only after every load has finished.
    /// </summary>
    private void OnReady (bool success, UnityEngine.Object obj) {
        FLoadedCount--;
        // A failed load, or one that gives no GameObject or no Sprite, fails the whole avatar.
        GameObject go = success ? obj as GameObject : null;
        Sprite sprite = (go != null) ? go.GetComponent<Sprite>() : null;
        if (sprite == null) {
            // 最終的に成功しないと成功してない
            FSuccess = false;
            FOnLoaded(this, false);
        } else {
            Sprites.Add(sprite);
            // Each part stays hidden and stopped until every load has returned.
            sprite.Visible = false;
            sprite.Stop();
        }

        // 全部読み込み終わっていたら表示を有効化してイベントを投げる
        if (FLoadedCount < 1) {
            // avatarのスプライトのソート基準が無いといけない。Urls利用
            // Urlsに無いのを使った場合は末尾に。
            Sprites.Sort(new SpriteSorter(this));

            if (FSuccess || FForce)
            {
                for (int i = 0, l = Sprites.Count; i < l; i++)
                {
                    Sprite s = Sprites[i];
                    if (s != null)
                    {
                        // Only sprites already parented to AvatarBase are moved, to the child
                        // index that matches their sorted position.
                        if (AvatarBase == s.parent)
                        {
                            AvatarBase.AddChildAt(i, s);
                        }
                        // Places the sprite centred horizontally on the origin, raised by its own
                        // height.
                        s.X = -s.Width / 2f;
                        s.Y = s.Height;
                        s.Visible = true;
                    }
                }
                if(FOnLoaded != null) FOnLoaded(this, true);
            }
        }
    }
}
