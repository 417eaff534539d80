/*
 * Releases time-gated missions. Every five seconds of Time.time, outside the tutorial, it checks
 * missions registered through Add against the shifted clock from GetRamenTime. The check is
 * skipped while a scenario or dialog is open or a scene other than Main is current. Due missions
 * are handed to OnReleaseMission and dropped; at most one start scenario plays per tick. Static
 * helpers convert that clock to day boundaries and "HH:mm" times.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class MissionTimer : MonoBehaviour
{
    public delegate void OnReleaseMissionDelegate(ItemClientMission mission);

    /// <summary>
    /// Set by the first MissionTimer to reach Awake or Start; later ones do not replace it.
    /// </summary>
    static MissionTimer instance_ = null;
    public OnReleaseMissionDelegate OnReleaseMission
    {
        get;
        set;
    }
    float lastTime_;

    private ClientMissionList missionList = new ClientMissionList();
    private ClientMissionList done = new ClientMissionList();

    void Awake()
    {
        if (instance_ == null){ 
            instance_ = this;
        }
        lastTime_ = Time.time;
    }

    void Start()
    {
        if (instance_ == null) {
            instance_ = this;
        }
    }

    public static MissionTimer Instance { 
        get {
            return MissionTimer.instance_;
        }
    }

    void Update()
    {
        if (V2Tutorial.IsTutorial) return;

        float now = Time.time;
        // 5秒毎にチェック
        if (now < lastTime_ + 5f)
            return;
        lastTime_ = now;
        // シーン破棄済みまたは対象シーン以外、シーン上にダイアログが表示中の場合は処理を行わない
        try
        {
            // Any exception from these scene and dialog checks also skips the tick.
            if (Scenario.IsShow || (Loader.Instance.CurrentScene != null && Loader.Instance.CurrentScene.name != "Main") || DialogManager.Instance.DialogCount > 0) return;
        }
        catch
        {
            return;
        }
        long time = GetRamenTime();
        foreach (ItemClientMission mission in missionList)
        {
            if ((mission.StartDate > 0 && time >= mission.StartDate) || mission.StartTime > 0 && time >= mission.StartTime)
            {
                done.Add(mission);
                if (!mission.IsPlayedScenario && !mission.IsClear)
                {
                    Scenario.PlayWithArray(mission.StartScenarios, delegate()
                    {
                        mission.IsPlayedScenario = true;
                        if (mission.IsPlayScenario)
                            DialogMissionDetail.Show(mission.MissionId, null);
                    });
                    // Later missions wait for the next tick, but the one that played is already in
                    // done and is released below.
                    break;
                }
            }
        }

        foreach (ItemClientMission mission in done)
        {
            if (OnReleaseMission != null) OnReleaseMission(mission);
            missionList.Remove(mission);
        }
        done.Clear();
    }

    public static void Add(ItemClientMission mission)
    {
        var inst = Instance;
        if (inst.missionList.Contains(mission)) return;
        inst.missionList.Add(mission);
    }

    public static long GetRamenTime()
    {
        // サーバ補正済みの現在時刻(ミリ秒)に4時間加えて返す
        return APIBase.GetEpochMillsAdjustServer() + 14400000;
    }

    public static long GetRamenTime( long t )
    {
        return t + 14400000;
    }

    /// <summary>
    /// Integer division floors to a multiple of 86,400,000 ms, a day boundary of the shifted clock;
    /// for example, 90,000,000 becomes 86,400,000.
    /// </summary>
    public static long GetMidnight()
    {
        // 現在時刻の深夜
        return GetRamenTime() / 86400000 * 86400000;
    }

    public static long GetRamenTime(string HHmm)
    {
        // HHmmの時刻を返す　
        var match = System.Text.RegularExpressions.Regex.Match(HHmm,
            @"(?s)(\d+):(\d+)");
        // Example: "09:30" gives the day boundary plus ((9 - 5) * 60 + 30) * 60,000 = 16,200,000
        // ms. Input without a digits:digits pair gives 0.
        if (match.Success)
        {
            // 時間分秒にして1000かける
            return GetMidnight() + 
                (((long.Parse(match.Groups[1].Value) - 5) * 60 
                + long.Parse(match.Groups[2].Value)) * 60 * 1000);
            
        }
        return 0;
    }

    public static long GetNextMidnight()
    {
        return GetMidnight() + 86400000;
    }
}
