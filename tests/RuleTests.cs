/*
 * Checks the rules that play rests on: language choice, the level curve, the offline coin refill,
 * field save and load, rewards, shop and store purchases, slot results, the shake gauge, video
 * gifts and offline checks. Each test loads a scene through the GameTest helpers. It then calls
 * components directly or through cmd and compares against values worked from a fresh game at level
 * 0 with 100 coins and no gems.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

// The rules, branches and error paths that play rests on.
public class RuleTests : GameTest
{
	[Fact]
	public void Title_keeps_the_saved_language_closes_the_dialog_on_no_and_shows_a_ready_ad()
	{
		// The saved language index 2 overrides the ko_KR locale and selects English.
		Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
		PlayerPrefs.SetInt("language", 2);
		SA_Singleton<AndroidAdMobController>.instance.testadready = true;
		load("title");
		Assert.Equal("English", Localization.language);
		// No closes the quit dialog without quitting, and escape opens it again.
		cmd("key escape");
		cmd("dialog no");
		Assert.False(Engine.gisquit);
		Assert.Contains("dialog:", cmd("key escape"));
		// An interstitial marked ready is shown once the title finishes loading.
		Assert.Contains("admob: interstitial ad shown", cmd("Title onloadingend"));
		Assert.True(s);
	}

	[Fact]
	public void Level_needs_the_curve_advances_one_level_at_a_time_and_stops_at_the_cap()
	{
		load("game");
		// leveltoexp gives 50, 101 and 545 for levels 1, 2 and 10.
		Assert.Equal(new[] { 50, 101, 545 }, new[] { s.level.leveltoexp(1), s.level.leveltoexp(2), s.level.leveltoexp(10) });
		// Each pair is a level and its game level. The band edges are 5, 15, 30, 50, 75 and 105,
		// so 4 maps to 0, 14 to 1 and 105 to 6.
		int[,] bands = { { 4, 0 }, { 5, 1 }, { 14, 1 }, { 15, 2 }, { 30, 3 }, { 49, 3 }, { 50, 4 }, { 75, 5 }, { 104, 5 }, { 105, 6 } };
		for (int i = 0; i < bands.GetLength(0); i++)
		{
			s.level.glevel = bands[i, 0];
			Assert.Equal(bands[i, 1], s.level.leveltogamelevel());
		}
		s.level.glevel = 0;
		// addexp climbs only one level per call. From level 0, 200 exp pays 50 for level 1 and
		// keeps 150, even though that exceeds the 101 level 2 needs.
		s.level.addexp(200);
		Assert.Equal(1, level);
		Assert.Equal(150, exp);
		// At gmaxlevel, exp is no longer added.
		s.level.glevel = s.level.gmaxlevel;
		s.level.addexp(10);
		Assert.Equal(150, exp);
		// updategamelevel pushes level 5's band, which is 1, into gcovbeltfsm.
		s.level.glevel = 5;
		s.level.updategamelevel();
		Assert.Equal(1, s.level.gcovbeltfsm.FsmVariables.GetFsmInt("gamelevel").Value);
	}

	/// <summary>
	/// Sets the stock and the saved time, runs offlinecoin and returns the coins afterwards. Both
	/// inputs are overwritten on every call, so one case cannot leak into the next.
	/// </summary>
	int refill(int stock, string gametime)
	{
		s.coinmng.gcoin = stock;
		ObscuredPrefs.SetString("gametime", gametime);
		s.coinmng.offlinecoin();
		return s.coinmng.gcoin;
	}

	[Fact]
	public void The_offline_refill_adds_a_coin_per_five_minutes_up_to_fifty()
	{
		load("game");
		DateTime now = DateTime.Now;
		// The save is 12 minutes ago, or midnight if that would cross the date, so it stays on
		// today. minutes is the gap; with 12, it adds 12 / 5 = 2 coins, from 40 to 42.
		DateTime saved = now.AddMinutes(-12).Day == now.Day ? now.AddMinutes(-12) : now.Date;
		int minutes = now.Hour * 60 + now.Minute - saved.Hour * 60 - saved.Minute;
		string today = now.Year + ":" + now.Month + ":" + now.Day + ":";
		// No saved time leaves coins alone. A stock of 60, above the fifty cap, is not cut even
		// after a long gap.
		Assert.Equal(40, refill(40, ""));
		Assert.Equal(60, refill(60, "2000:1:1:0:0"));
		DateTime yesterday = now.AddDays(-1);
		// A day away refills 10 straight to 50.
		Assert.Equal(50, refill(10, yesterday.Year + ":" + yesterday.Month + ":" + yesterday.Day + ":" + yesterday.Hour + ":" + yesterday.Minute));
		Assert.Equal(Math.Min(40 + minutes / 5, 50), refill(40, today + saved.Hour + ":" + saved.Minute));
		// A saved time later than now (24:0 today) adds nothing.
		Assert.Equal(40, refill(40, today + "24:0"));
	}

	[Fact]
	public void Save_then_load_brings_back_each_kind_at_its_place()
	{
		load("game");
		LoadSaveData data = s.coinmng.GetComponent<LoadSaveData>();
		// Each kind is placed at x equal to its index. Then eleven egg1 go at x 10 to 20, and one
		// egg11 at x 21.
		GameObject[] kinds = { data.gcoinprfary[1], data.gcoinprfary[2], data.gcoinprfary[3], data.gstarprfary[0], data.gstarprfary[1], data.gstarprfary[2], data.ggemprf, data.geggprfary[13] };
		for (int i = 0; i < kinds.Length; i++)
			((GameObject)UnityEngine.Object.Instantiate(kinds[i], new Vector3(i, 1, 0), new Quaternion())).transform.parent = field.transform;
		for (int i = 0; i < 12; i++)
			((GameObject)UnityEngine.Object.Instantiate(data.geggprfary[i < 11 ? 1 : 11], new Vector3(10 + i, 1, 0), new Quaternion())).transform.parent = field.transform;
		// save writes a count per kind, as spawneggcount13 shows. After reload the eleven egg1
		// come back in order with the last at x = 20, and each kind returns to its own x.
		data.save();
		Assert.Equal(5, PlayerPrefs.GetInt("spawncoincount"));
		Assert.Equal(1, PlayerPrefs.GetInt("spawneggcount13"));
		load("game");
		Assert.Equal(5, count(field, "coin(Clone)"));
		Assert.Equal(11, count(field, "egg1(Clone)"));
		float lastegg1 = 0;
		foreach (Transform t in field.transform) if (t.name == "egg1(Clone)") lastegg1 = t.position.x;
		Assert.Equal(20, lastegg1);
		for (int i = 0; i < kinds.Length; i++)
			Assert.Equal(i, field.transform.Find(kinds[i].name + "(Clone)").position.x);
		// A reloaded egg keeps its eggid.
		Assert.Equal("egg13", field.transform.Find("egg13(Clone)").GetComponent<Egg>().eggid);
	}

	[Fact]
	public void Success_zone_gives_each_kind_its_reward()
	{
		load("game");
		// Each kind pays when it lands. The gem adds 1 gem and the egg adds to egg5count. The star
		// and the big red coin, paid after 1.5 seconds, bring exp to 32 and coins to 115.
		cmd("SucZone ongem gem");
		cmd("SucZone onegg prefabs/egg5");
		cmd("SucZone onstarred starred");
		cmd("SucZone oncoinbigred coinbigred");
		cmd("wait 1.5");
		Assert.Equal(1, gems);
		Assert.Equal(1, prefs("egg5count"));
		Assert.Equal(32, exp);
		Assert.Equal(115, coins);
	}

	[Fact]
	public void A_special_levels_up_with_eggs_or_for_gems_after_yes()
	{
		// Two of each egg from 4 to 7, with gencoinup at level 1, cover the next level, so the
		// notice shows.
		for (int i = 4; i < 8; i++) setprefs("egg" + i + "count", 2);
		setprefs("gencoinuplevel", 1);
		load("game");
		cmd("MenuUI onprizeclick");
		GameObject notice = s.eggui.getitem("gencoinup").transform.Find("notice").gameObject;
		Assert.True(notice.activeSelf);
		// An egg upgrade raises the level to 2, uses egg7 down to 0 and clears the notice.
		cmd("EggUI onspecialclick gencoinup");
		Assert.Equal(2, prefs("gencoinuplevel"));
		Assert.Equal(0, prefs("egg7count"));
		Assert.False(notice.activeSelf);
		Assert.Equal("LV2", text(s.eggui.getitem("gencoinup")));
		// Without enough eggs the upgrade offers level 3 for 15 gems. Yes with no gems says nogem;
		// with 16 gems it succeeds and leaves 1.
		cmd("EggUI onspecialclick gencoinup");
		Assert.Equal(string.Format(get("upgradelevel"), 3, 15), dialog);
		cmd("ConfirmUI onyesclick");
		Assert.Equal(get("nogem"), dialog);
		s.gemmng.addgem(16);
		cmd("EggUI onspecialclick gencoinup");
		cmd("ConfirmUI onyesclick");
		Assert.Equal(3, prefs("gencoinuplevel"));
		Assert.Equal(1, gems);
	}

	[Fact]
	public void Each_power_up_costs_its_gems_and_short_of_them_only_tells()
	{
		load("game");
		// Clicks, gem costs and the FSM each one starts line up by index.
		string[] clicks = { "ondmgupclick", "ongenupclick", "oncoinx2click", "ondozerclick", "onwinupclick", "onwallupclick" };
		int[] costs = { 3, 2, 5, 4, 6, 2 };
		PlayMakerFSM[] fsms = { s.stage.gdmgupfsm, s.coinmng.ggencoinupfsm, s.suczone.gcoinx2fsm, s.stage.gdozerfsm, s.slotmachine.gwinupfsm, s.stage.gwallfsm };
		GameObject panel = GameObject.Find("ItemUI");
		for (int i = 0; i < clicks.Length; i++)
		{
			// The panel is reopened each round because a successful buy hides it.
			panel.SetActive(true);
			// One gem short, the click only shows nogem and leaves the FSM idle. The last gem lets
			// the buy spend everything and start the FSM.
			s.gemmng.addgem(costs[i] - 1);
			cmd("ItemUI " + clicks[i]);
			Assert.Equal(get("nogem"), dialog);
			Assert.Equal("", fsms[i].ActiveStateName);
			s.gemmng.addgem(1);
			cmd("ItemUI " + clicks[i]);
			Assert.Equal(0, gems);
			Assert.NotEqual("", fsms[i].ActiveStateName);
			Assert.False(panel.activeSelf);
		}
	}

	[Fact]
	public void The_gem_shop_shows_each_stores_prices()
	{
		// Store type 1 shows fixed prices of 900, 1900 and so on up to 5900. Store type 0 shows
		// the price the in-app manager reports, such as $3.99 for gem_3.
		Scenes.gstoretype = 1;
		load("game");
		cmd("GemShopUI updategemprice");
		for (int i = 0; i < 6; i++)
			Assert.Equal((i * 1000 + 900).ToString(), text(s.gemshopui.ggemitemary[i].transform.Find("money").gameObject));
		Scenes.gstoretype = 0;
		load("game");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.testprices["gem_3"] = "$3.99";
		cmd("GemShopUI updategemprice");
		Assert.Equal("$3.99", text(s.gemshopui.ggemitemary[3].transform.Find("money").gameObject));
	}

	[Fact]
	public void Each_pack_gives_its_gems_and_onestore_and_nstore_fail_unpaid()
	{
		// Gems per pack. The running totals after gem0 to gem5 are 10, 35, 75, 130, 200 and 285.
		int[] packs = { 10, 25, 40, 55, 70, 85 };
		for (int store = 0; store < 3; store++)
		{
			// Each store starts from a reset engine, and its first, unpaid purchase must fail.
			Engine.reset();
			Scenes.gstoretype = store;
			load("game");
			cmd("GemShopUI ongemclick gem0");
			Assert.Equal(get("purchasefail"), dialog);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.testpay = true;
			com.skplanet.iap.unity.MainActivity.testpay = true;
			NIAPNativeExtension.Instance.testpay = true;
			for (int i = 0, total = 0; i < 6; i++)
			{
				cmd("GemShopUI ongemclick gem" + i);
				Assert.Equal(total += packs[i], gems);
			}
			// The two static pay flags are turned off again so the next store starts unpaid.
			com.skplanet.iap.unity.MainActivity.testpay = NIAPNativeExtension.Instance.testpay = false;
		}
	}

	[Fact]
	public void A_lose_stops_three_different_reels_and_pays_nothing()
	{
		load("game");
		SWP_Reel[] reels = s.slotmachine.gslotmach.AllReels;
		// Result 8 is a lose. The reels replace the 8 set here with three different values from 0
		// to 7, and no win sound plays.
		foreach (SWP_Reel reel in reels) reel.FixedReelValue = 8;
		cmd("SlotMachine onresult 8");
		string stop = cmd("wait 2");
		Assert.All(reels, reel => Assert.InRange(reel.FixedReelValue, 0, 7));
		Assert.Equal(3, new System.Collections.Generic.HashSet<int> { reels[0].FixedReelValue, reels[1].FixedReelValue, reels[2].FixedReelValue }.Count);
		Assert.DoesNotContain("sound: win", stop);
	}

	[Fact]
	public void Each_win_starts_its_reward()
	{
		load("game");
		Func<PlayMakerFSM, float> uptime = f => f.FsmVariables.GetFsmFloat("uptime").Value;
		// Rewards by result index 0 to 7: coin drop, prize, wall, gencoin up, dozer, damage up,
		// coin x2 and win up. Each is false before its result and true two seconds after, with the
		// win sound.
		Func<bool>[] rewards = {
			() => s.coinmng.gdropcoinfsm.FsmVariables.GetFsmInt("coin").Value >= 10,
			() => s.slotmachine.gprizefsm.FsmVariables.GetFsmInt("num").Value == 1,
			() => s.stage.gwallfsm.FsmVariables.GetFsmFloat("waittime").Value == 15,
			() => uptime(s.coinmng.ggencoinupfsm) == 15,
			() => s.stage.gdozerfsm.ActiveStateName == "dozer",
			() => uptime(s.stage.gdmgupfsm) == 15,
			() => uptime(s.suczone.gcoinx2fsm) == 15,
			() => uptime(s.slotmachine.gwinupfsm) == 15 };
		for (int i = 0; i < rewards.Length; i++)
		{
			cmd("SlotMachine onresult " + i);
			Assert.False(rewards[i]());
			Assert.Contains("sound: win", cmd("wait 2"));
			Assert.True(rewards[i]());
		}
	}

	[Fact]
	public void Shaking_below_the_needed_amount_does_nothing_and_vibration_can_be_off()
	{
		load("game");
		// Nine points are below the ten a shake needs, so the click neither vibrates nor spends
		// the gauge.
		for (int i = 0; i < 9; i++) s.shaker.addshake(1);
		Assert.DoesNotContain("vibrate", cmd("GameUI onshakeclick"));
		Assert.Equal(9f / 50, s.gameui.gshake.GetComponent<UISlider>().value);
		// At ten points with vibration switched off, the shake still empties the gauge but does
		// not vibrate.
		s.shaker.addshake(1);
		cmd("Setting onsoundclick");
		Assert.DoesNotContain("vibrate", cmd("GameUI onshakeclick"));
		Assert.Equal(0f, s.gameui.gshake.GetComponent<UISlider>().value);
	}

	[Fact]
	public void A_finished_or_skipped_video_gives_the_gift_and_a_failed_one_does_not()
	{
		load("game");
		// With an ad ready, a finished or skipped video starts the gift and a failed one does not.
		// The failed one leaves watchvideofail, and the gem path with no gems says nogem.
		Advertisement.testready = true;
		PlayMakerFSM gift = GameObject.Find("giftfsm").GetComponent<PlayMakerFSM>();
		foreach (ShowResult result in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
		{
			// The state is cleared each round so that only this result can set gift.
			gift.ActiveStateName = "";
			Advertisement.testresult = result;
			cmd("GiftBox onadclick");
			Assert.Equal(result != ShowResult.Failed, gift.ActiveStateName == "gift");
		}
		Assert.Equal(get("watchvideofail"), dialog);
		cmd("GiftBox ongemclick");
		Assert.Equal(get("nogem"), dialog);
	}

	[Fact]
	public void Offline_the_stage_rechecks_and_tells_once_and_the_back_key_asks_to_quit()
	{
		load("game");
		// At 100 coins the refill check goes to recheck. Spending 60 to reach 40 moves it to
		// recheck2.
		cmd("Stage gencoinitcheck");
		Assert.Equal("recheck", s.stage.gregencoinfsm.ActiveStateName);
		s.coinmng.addcoin(-60);
		Assert.Equal("recheck2", s.stage.gregencoinfsm.ActiveStateName);
		// Without a connection the gift check shows noconnect once. After ok, a second check shows
		// no dialog and goes to recheck.
		Application.internetReachability = NetworkReachability.NotReachable;
		cmd("Stage gengiftcheck");
		Assert.Equal(get("noconnect"), dialog);
		cmd("ConfirmUI onokclick");
		cmd("Stage gengiftcheck");
		Assert.Null(dialog);
		Assert.Equal("recheck", s.stage.gregengiftfsm.ActiveStateName);
		// Escape asks to quit. No keeps playing, and yes quits and saves the 40 coins.
		cmd("key escape");
		cmd("dialog no");
		cmd("key escape");
		cmd("dialog yes");
		Assert.True(Engine.gisquit);
		Assert.Equal(40, prefs("coin"));
	}
}
