/*
 * Reports mission status to the game server and reads back the rewards it grants. Exec sends the
 * ids, a Y/N clear flag, two numbers as decimal text and a status string. process then reads a
 * mission count, and for each mission an id followed by a nested reward list whose own count comes
 * first.
 */
using System;

public class APICmissionSetMissionStatus : APIBase
{
    public static APICmissionSetMissionStatus Exec(
        APIBase.IAPIBaseEventHandler iHandler, string[] mission_ids, Boolean is_clear, Int64 clear_date, string status, Int64 last_update)
    {
        // is_clear goes out as "Y" for true and "N" for false, and clear_date and last_update go
        // out as decimal text, so 1500 becomes "1500". The ids pass through CreateMultiValueParams
        // with a comma, where the invite and present calls use a tab.
        return APIBase.Create<APICmissionSetMissionStatus>(
			iHandler,
     		APIBase.CreateParams(
     		    "mission_ids", APIBase.CreateMultiValueParams(mission_ids, ","), 
     		    "is_clear", is_clear?"Y":"N", 
     		    "clear_date", clear_date.ToString(), 
     		    "status", status, 
     		    "last_update", last_update.ToString())
   		);
    }
    
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/cmission/set_mission_status.api");
    }
    
    protected override bool NeedEncoded()
    {
        return true;
    }

    public static Int32 ClearNum { get; private set; }
    public struct Mission
    {
        public string MissionId;
        public Int32 RewardNum;
        public Reward[] Rewards;
    }
    public static Mission[] Missions { get; private set; }
	public struct Reward
    {
        public string TypeId;
        public string ItemId;
        public Int32 Num;
    }
    
    protected override void process()
    {
        ClearNum = GetIntParam();
        Missions = new Mission[ClearNum];
        for(int i = 0; i < ClearNum; i++)
        {
            Mission lMission = new Mission();
            lMission.MissionId = GetStrParam();
            lMission.RewardNum = GetIntParam();
            // The reward array is sized by the count read just before it, so a mission with a
            // RewardNum of 0 gets an empty Rewards array rather than null.
            lMission.Rewards = new Reward[lMission.RewardNum];
            for(int j = 0; j < lMission.RewardNum; j++)
            {
                Reward lReward = new Reward();
	            lReward.TypeId = GetStrParam();
	            lReward.ItemId = GetStrParam();
	            lReward.Num = GetIntParam();
	            lMission.Rewards[j] = lReward;
            }
            Missions[i] = lMission;
        }
    }
}
