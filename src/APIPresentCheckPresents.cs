/*
 * Asks the entry server about presents for a user key and stores the reply in static properties.
 * process reads a present count, then a key count, then that many key strings.
 */
using System;

public class APIPresentCheckPresents : APIBase
{
    public static APIPresentCheckPresents Exec(
        APIBase.IAPIBaseEventHandler iHandler, string userkey)
    {
        return APIBase.Create<APIPresentCheckPresents>(
			iHandler,
			APIBase.CreateParams(
			    "userkey", userkey)
		);
    }
    
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-entry/present/check_presents.api");
    }
    
    protected override bool NeedEncoded()
    {
        return false;
    }
    
    public static Int32 PresentCount { get; private set; }
    public static Int32 KeyCount { get; private set; }
    public struct Presents
    {
        public string Key;
    }
    public static Presents[] Presentss { get; private set; }
    
    protected override void process()
    {
        PresentCount = GetIntParam();
        KeyCount = GetIntParam();
        // The array length follows KeyCount, not PresentCount. A reply of 5 and 2 gives Presentss
        // two entries while PresentCount stays 5.
        Presentss = new Presents[KeyCount];
        for(int i = 0; i < KeyCount; i++)
        {
            Presents lPresents = new Presents();
            lPresents.Key = GetStrParam();
            Presentss[i] = lPresents;
        }
	}
}
