/*
 * Fetches the player's mission statuses from the game server and unpacks the reply into the static
 * Missions array. Exec sends no parameters. process reads a count, then that many five-field
 * records, and the static properties hold the latest reply for any caller to read.
 */
using System;

public class APICmissionGetMissionStatus : APIBase
{
    public static APICmissionGetMissionStatus Exec(
        APIBase.IAPIBaseEventHandler iHandler)
    {
        return APIBase.Create<APICmissionGetMissionStatus>(iHandler, APIBase.CreateParams());
    }
    
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/cmission/get_mission_status.api");
    }
    
    protected override bool NeedEncoded()
    {
        return false;
    }
    
    public static Int32 StatusNum { get; private set; }
    public struct Mission
    {
        public string MissionId;
        public Boolean IsClear;
        public Int64 ClearDate;
        public string StatusText;
        public Int64 LastUpdate;
    }
    public static Mission[] Missions { get; private set; }
	
    /// <summary>
    /// Each Get*Param call takes the next value, so the five reads per record must keep the reply's
    /// order. A StatusNum of 0 leaves Missions as an empty array.
    /// </summary>
    protected override void process()
    {
        StatusNum = GetIntParam();
        Missions = new Mission[StatusNum];
        for(int i = 0; i < StatusNum; i++)
        {
            Mission lMission = new Mission();
            lMission.MissionId = GetStrParam();
            lMission.IsClear = GetBoolParam();
            lMission.ClearDate = GetLongParam();
            lMission.StatusText = GetStrParam();
            lMission.LastUpdate = GetLongParam();
            Missions[i] = lMission;
        }
	}
}
