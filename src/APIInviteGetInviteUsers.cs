/*
 * Fetches two lists of invite records from the entry server, named invited and started, each entry
 * a pair of id strings. process reads the invited count and its pairs, then the started count and
 * its pairs. The second count is found only after every invited pair has been read. Results stay
 * in static properties until the next reply.
 */
using System;

public class APIInviteGetInviteUsers : APIBase
{
    public static APIInviteGetInviteUsers Exec(APIBase.IAPIBaseEventHandler iHandler)
    {
        return APIBase.Create<APIInviteGetInviteUsers>(iHandler, APIBase.CreateParams());
    }

    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-entry/invite/get_invite_users.api");
    }

    protected override bool NeedEncoded()
    {
        return false;
    }

    public static Int32 InvitedCount { get; private set; }
    public static Int32 StartedCount { get; private set; }

    public struct Invited
    {
        public string InvitedInviteId;
        public string InvitedMUId;
    }
    public static Invited[] Inviteds { get; private set; }

    public struct Started
    {
        public string StartedInviteId;
        public string StartedMUId;
    }
    public static Started[] Starteds { get; private set; }

    protected override void process()
    {
        InvitedCount = GetIntParam();
        Inviteds = new Invited[InvitedCount];
        for(int i = 0; i < InvitedCount; i++)
        {
            Invited invited = new Invited();
            invited.InvitedInviteId = GetStrParam();
            invited.InvitedMUId = GetStrParam();
            Inviteds[i] = invited;
        }
        
        // This count is read even when the first list is empty. A count of 0 for either list
        // yields an empty array.
        StartedCount = GetIntParam();
        Starteds = new Started[StartedCount];
        for(int i = 0; i < StartedCount; i++)
        {
            Started started = new Started();
            started.StartedInviteId = GetStrParam();
            started.StartedMUId = GetStrParam();
            Starteds[i] = started;
        }
    }
}
