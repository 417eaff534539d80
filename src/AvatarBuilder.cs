/*
 * Builds Avatar objects from lists of part URLs for master, labor, boss and customer avatars, and
 * picks random customers from the weighted NPC tables it keeps in static fields. Each public
 * builder makes a new Avatar, turns its ids into URLs, and passes them to CreateAvatar.
 * CreateAvatar sends the result to the caller's callback, or falls back to the default labor
 * avatar when a build fails. The customer tables come from the NPC avatar API (own shop) or from
 * the FriendAvatarItems setter. GetRandomCustomerId reads them, so they must be filled before it
 * can return an id.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarBuilder
{
    private static APIAvatarNPCAvatar.AvatarItem[] avatarItems;
    public static APIAvatarNPCAvatar.AvatarItem[] AvatarItems
    {
        get { return avatarItems; }
        set { avatarItems = value; }
    }
    private static APIAvatarNPCAvatar.AvatarItem[] friendAvatarItems;
    public static APIAvatarNPCAvatar.AvatarItem[] FriendAvatarItems
    {
        get { return friendAvatarItems; }
        set { friendAvatarItems = value; }
    }
    private const int CNPCAvatarFileNameLength = 5;
    private AvatarBuilder() { }

    /// <summary>
    /// Rewrites each entry of iPartsUrls in place into a full avatar URL, so the caller's list is
    /// changed.
    /// </summary>
    public static Avatar GetMasterAvatar(Sprite iParent, List<string> iPartsUrls, Avatar.OnReady iOnReady = null)
    {
        Avatar ret = new Avatar();
        for (int i = 0; i < iPartsUrls.Count; i++)
        {
            iPartsUrls[i] = URLs.GetAvatarURL(iPartsUrls[i], 7, string.Empty);
        }
        CreateAvatar(ret, iParent, iPartsUrls, iOnReady);
        return ret;
    }

    [System.Obsolete("\"AvatarBuilder.GetMasterAvatar with Component\" is Deprecated. use \"with Sprite\"")]
    public static Avatar GetMasterAvatar(Component iComponent, List<string> iPartsUrls, Avatar.OnReady iOnReady = null)
    {
        Avatar ret = new Avatar();
        for (int i = 0; i < iPartsUrls.Count; i++)
        {
            iPartsUrls[i] = URLs.GetAvatarURL(iPartsUrls[i], 7, string.Empty);
        }
        ret.Create(iComponent, iPartsUrls, iOnReady);
        return ret;
    }
    /// <summary>
    /// On failure the parent is emptied and the default labor avatar is built in its place;
    /// iOnReady then fires from that default build, not from this one. If the default build itself
    /// fails, iOnReady is called with the failure instead. With a null parent nothing
    /// is rebuilt and iOnReady is never called.
    /// </summary>
    private static void CreateAvatar(Avatar iAvatar, Sprite iParent, List<string> iPart, Avatar.OnReady iOnReady = null, float iScale = 1f, int iMargin = 0)
    {
        iAvatar.Create(iParent, iPart, (avatar, isSuccess) =>
        {
            if (!isSuccess)
            {
                // A failed build that was already the default labor avatar is not retried, so the
                // fallback cannot loop forever.
                bool isDefault = iPart.Count == 1 && iPart[0] == URLs.GetLaborURL("default");
                if (null != iParent && !isDefault)
                {
                    iParent.RemoveAllChildren(true, true);
                    GetDefaultAvatar(iParent, iOnReady);
                }
                else if (null != iParent && null != iOnReady)
                {
                    iOnReady(avatar, isSuccess);
                }
            } else
            {
                if (null != iOnReady)
                {
                    iOnReady(avatar, isSuccess);
                }
            }
        }, iScale, iMargin);
    }

    public static Avatar GetLaborAvatar(Sprite iParent, string iLaborID, Avatar.OnReady iOnReady = null)
    {
        Avatar ret = new Avatar();
        List<string> urls = new List<string>();
        urls.Add(URLs.GetLaborURL(iLaborID));
        CreateAvatar(ret, iParent, urls, iOnReady);
        return ret;
    }

    public static Avatar GetDefaultAvatar(Sprite iParent, Avatar.OnReady iOnReady = null)
    {
        return GetLaborAvatar(iParent, "default", iOnReady);
    }

    public static Avatar GetBossAvatar(Sprite iParent, string iBossId, Avatar.OnReady iOnReady = null, float iScale = 1f, int iMargin = 0)
    {
        Avatar ret = new Avatar();
        List<string> urls = new List<string>();
        urls.Add(URLs.GetBossURL(iBossId));
        CreateAvatar(ret, iParent, urls, iOnReady, iScale, iMargin);
        return ret;
    }

    /// <summary>
    /// Only starts the NPC avatar request for the shop. The own-shop table is filled when
    /// CustomerHandler gets its response.
    /// </summary>
    public static void InitCustomerAvatar(string iShopId, Avatar.OnReady iOnReady)
    {
        APIAvatarNPCAvatar.Exec(new CustomerHandler(), iShopId);
    }
    class CustomerHandler : APIBase.IAPIBaseEventHandler
    {
        public void APIEventHandler(APIBase iSender, bool iSuccess)
        {
            // Copies the API's table whether or not the request succeeded.
            avatarItems = APIAvatarNPCAvatar.AvatarItems;
        }
    }

    /// <summary>
    /// Weighted random pick from the own-shop or friend table, returned as an item id zero-padded
    /// to CNPCAvatarFileNameLength. Example with weights 3, 5, 2: the total is 10 and rand falls in
    /// 0..9. For rand 6, 6-3 leaves 3, then 3-5 gives -2, so index 1 is chosen. A null table
    /// returns empty.
    /// </summary>
    public static string GetRandomCustomerId(bool iIsMyShop)
    {
        APIAvatarNPCAvatar.AvatarItem[] ai = iIsMyShop ? avatarItems : friendAvatarItems;
        if (null == ai) { return string.Empty; }
        int totalWeight = 0;
        for (int i = 0; i < ai.Length; i++ )
        {
            totalWeight += ai[i].Weight;
        }
        System.Random r = new System.Random();
        // A total weight of zero, including an empty table, returns empty.
        if (0 == totalWeight) { return string.Empty; }
        // Scales a double in [0,1) to an integer and reduces it modulo the total weight, so rand
        // lies in 0..totalWeight-1.
        int rand = (int)(r.NextDouble() * 1000000) % totalWeight;
        for (int i = 0; i < ai.Length; i++)
        {
            rand -= (int)ai[i].Weight;
            if (rand < 0)
            {
                rand = i;
                break;
            }
        }
        // If no item pushed rand below zero, the leftover value is clamped into the array's index
        // range.
        if (rand < 0) { rand = 0; }
        if (rand >= ai.Length) { rand = ai.Length - 1; }
        APIAvatarNPCAvatar.AvatarItem ai2 = ai[rand];
        return Avatar.AddZero(ai2.ItemId, CNPCAvatarFileNameLength);
    }

    public static string GetRandomCustomerUrl(bool iIsMyShop)
    {
        return URLs.GetCustomrURL(AvatarBuilder.GetRandomCustomerId(iIsMyShop));
    }

    public static Avatar GetCustomerAvatar(Sprite iParent, string iUrl, Avatar.OnReady iOnReady = null)
    {
        // Returns null without building anything when the URL is null or empty.
        Avatar ret = null;
        if (!string.IsNullOrEmpty(iUrl))
        {
            ret = new Avatar();
            List<string> urls = new List<string>();
            urls.Add(iUrl);
            CreateAvatar(ret, iParent, urls, iOnReady);
        }
        return ret;

    }

    public static Avatar GetRandomCustomerAvatar(Sprite iParent, Avatar.OnReady iOnReady = null, bool iIsMyShop = true)
    {
        return GetCustomerAvatar(iParent, GetRandomCustomerUrl(iIsMyShop), iOnReady);
    }

}
