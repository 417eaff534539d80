/*
 * Fetches two banner lists and stores them in static arrays, Banners first and then BannerTops,
 * both using the same two-string Banner record. process reads each list's count right before its
 * entries, so the top list's count is found only after every entry of the first list has been
 * read.
 */
using System;
 
public class APIUtilsGetBannerList : APIBase
{
    public static APIUtilsGetBannerList Exec(
        APIBase.IAPIBaseEventHandler iHandler)
    {
        return APIBase.Create<APIUtilsGetBannerList>(iHandler, APIBase.CreateParams());
    }

    protected override string GetUrl()
    {
        // Unlike the other shown endpoints, this one goes through URLs.AddEntryHost, with a path
        // that has no leading slash.
        return URLs.AddEntryHost("utils/get_banner_list.api");
    }

    protected override bool NeedEncoded()
    {
        return false;
    }

    public static Int32 BannerListSize { get; private set; }
    public static Int32 BannerListSizeTop { get; private set; }
    public struct Banner
    {
        public string BannerUrl;
        public string Opt;
    }
    public static Banner[] Banners { get; private set; }
    public static Banner[] BannerTops { get; private set; }

    protected override void process()
    {
        BannerListSize = GetIntParam();
        Banners = new Banner[BannerListSize];
        for(int i = 0; i < BannerListSize; i++)
        {
            Banner banner = new Banner();
            banner.BannerUrl = GetStrParam();
            banner.Opt = GetStrParam();
            Banners[i] = banner;
        }

        BannerListSizeTop = GetIntParam();
        BannerTops = new Banner[BannerListSizeTop];
        for(int i = 0; i < BannerListSizeTop; i++)
        {
            Banner banner = new Banner();
            banner.BannerUrl = GetStrParam();
            banner.Opt = GetStrParam();
            BannerTops[i] = banner;
        }
    }
}
