using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
	public StartTests()
	{
		Stage.Reset();
	}

	// The start leaves a fresh player's tutorial running, and V2Tutorial's state is static (Stage.Reset
	// doesn't touch it): end it as the scenario's close button does, so that later tests play without
	// it. Its last step refetches through Main, which the start never loads (no scene content).
	public void Dispose()
	{
		try
		{
			V2Tutorial.ForceEndTutorial();
		}
		catch (NullReferenceException)
		{
		}
	}

	// The game server's calls of the startup sync (src/Sender.cs), in order, for a fresh player
	// with the shipped data (a training under way, so its history is fetched).
	static readonly string[] Sync = {
		"operation/get_settings", "mastersp/get_resource_list", "client/get_client_data",
		"operation/get_status", "operation/get_shop_info", "shopint/get_shop_int_list", "mastersp/check_upgrade",
		"mastersp/get_souprecipe_master", "mastersp/get_noodle_master", "mastersp/get_topping_master",
		"mastersp/get_avatar_master", "mastersp/get_ramen_name_master", "mastersp/get_labor_skill_master",
		"mastersp/get_labor_master", "mastersp/get_shop_template_rights_master", "mastersp/get_shop_template",
		"mastersp/get_voice_master", "mastersp/get_labor_ability_master", "labor/get_passive_skill_status",
		"labor/worker_info_all", "labor/worker_info", "labor/user_labor", "boss/get_next_boss_phase",
		"tower/get_event", "operation/get_ramen_value", "soup/user_soup", "topping/user_topping",
		"souprecipe/user_soup_recipe", "soup/user_soup_comp_we", "noodle/user_noodle",
		"avatar/user_avatar_parts", "avatar/user_avatar", "mission/get_user_action_counter",
		"gacha2/get_gacha_list", "friend/get_friends", "bottle/receive_thanks", "avatar/npc_avatar",
		"boss/boss_list", "boss/boss_status", "utils/get_banner_list", "information/information_show",
		"operation/get_notification", "training/get_syugyo_master", "training/get_user_syugyo_status",
		"training/get_syugyo_history", "training/local_ingredient", "information/information_show",
		"mastersp/get_client_missions", "cmission/get_mission_status", "session/login_bonus",
		"delivery/delivery_list",
	};

	[Fact]
	public void TheStartButtonLogsInAndRunsTheWholeStartupSync()
	{
		FirstScene.Load();
		Assert.True(FirstScene.ShowTitle(), "the title did not come up");
		Assert.True(FirstScene.Tap("/Title", "OnPressButton", null));
		Assert.True(Player.RunUntil(() => Stage.Received("delivery/delivery_list.api").Count > 0 && !Sender.Instance.IsBusy, 60),
			"the startup sync did not end");

		string[] lCalls;
		lock (Stage.Requests)
		{
			lCalls = Stage.Requests.Where(r => r.Path.EndsWith(".api")).Select(r => Regex.Replace(r.Path, @"^/ramen-(game|entry)/|\.api$", "")).ToArray();
		}
		int lLogin = Array.IndexOf(lCalls, "session/login");
		Assert.True(lLogin > 0 && lCalls[lLogin - 1] == "dispatch/login_sa_sp", string.Join(" ", lCalls));
		Assert.Equal(Sync, lCalls.Skip(lLogin + 1));
		// A fresh player starts the tutorial; the sync waited for its data and went on.
		Assert.True(V2Tutorial.IsTutorial);
		Assert.Single(Stage.Received("/res/text/v2tutorial.txt"));
	}
}
