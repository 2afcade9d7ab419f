/*
 * Drives each player action through the shared GameTest helpers: load starts a scene, cmd sends a
 * command and returns the text it produced, and the asserts read the UI, the saved prefs and scene
 * objects. Saved state is always set before load, because the scene reads it on start. Most
 * expected values assume a fresh game at level 0 with 100 coins and no gems.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

// One short test for each thing the player does, started where the player starts it.
public class PlayTests : GameTest
{
	[Fact]
	public void Title_picks_the_device_language_and_quits_on_yes()
	{
		// The locale is set before load so the title can read it. With no saved language, ko_KR
		// selects Korea and stores index 1.
		Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
		load("title");
		Assert.Equal("Korea", Localization.language);
		Assert.Equal(1, PlayerPrefs.GetInt("language"));
		// cmd returns the emitted text, so the quit dialog is found by searching it for the
		// localized quit string.
		Assert.Contains("dialog: " + get("quit"), cmd("key escape"));
		cmd("dialog yes");
		Assert.True(Engine.gisquit);
	}

	[Fact]
	public void Game_start_shows_the_saved_game_and_plays_music()
	{
		// Thirty saved coins still show as 50, because a save time in 2000 is more than a day old
		// and that refills coins to fifty.
		setprefs("coin", 30);
		setprefs("gem", 7);
		setprefs("level", 3);
		setprefs("exp", 40);
		ObscuredPrefs.SetString("gametime", "2000:1:1:0:0");
		PlayerPrefs.SetInt("isfirstgame", 0);
		PlayerPrefs.SetInt("spawngemcount", 1);
		PlayerPrefs.SetString("spawngem0", "1:2:3:0:0:0:1");
		load("game");
		Assert.Equal("50", text(s.gameui.gcointxt));
		Assert.Equal("7", text(s.gameui.ggem));
		Assert.Equal("3", text(s.gameui.glevel));
		// The bar is exp over the next level's need, here 40 / leveltoexp(4) for a player at level
		// 3.
		Assert.Equal(40f / s.level.leveltoexp(4), s.gameui.glevelbar.GetComponent<UISlider>().value);
		// The saved gem entry comes back at y = 2, the second of its colon-separated numbers.
		Assert.Equal(2f, field.transform.Find("gem(Clone)").position.y);
		Assert.True(s.sound.gmusic.isPlaying);
	}

	[Fact]
	public void Quitting_saves_level_coins_time_and_field()
	{
		load("game");
		// From level 0, 60 exp passes the 50 that leveltoexp(1) needs, leaving level 1 with 10
		// exp.
		s.level.addexp(60);
		cmd("quit");
		Assert.Equal(1, prefs("level"));
		Assert.Equal(10, prefs("exp"));
		Assert.Equal(100, prefs("coin"));
		Assert.NotEqual("", ObscuredPrefs.GetString("gametime", ""));
		// Quitting also writes the field, and records five coins for a fresh one.
		Assert.Equal(5, PlayerPrefs.GetInt("spawncoincount"));
	}

	[Fact]
	public void Holding_fire_throws_a_coin_each_half_second_while_coins_last()
	{
		load("game");
		// The cap is raised so it cannot stop the throws. Two seconds at one coin per half second
		// is four coins, so 100 drops to 96.
		s.coinmng.gmaxcoin = 100;
		cmd("CoinManager oncoinfiredown");
		cmd("wait 2");
		cmd("CoinManager oncoinfireup");
		Assert.Equal(4, count(field, "coin(Clone)"));
		Assert.Equal("96", text(s.gameui.gcointxt));
		// With no coins, holding fire shows the out-of-coins notice and throws nothing.
		s.coinmng.gcoin = 0;
		cmd("CoinManager oncoinfiredown");
		cmd("wait 0.5");
		Assert.True(s.coinmng.gnoticecoin.activeSelf);
		Assert.Equal(4, count(field, "coin(Clone)"));
	}

	[Fact]
	public void A_coin_in_the_success_zone_pays_double_under_coin_x2()
	{
		load("game");
		// A value of 2 in the coin x2 FSM doubles the payout. It arrives late: still 100 at once,
		// then 102 after 1.5 seconds, with 2 exp and 1/50 on the shake gauge.
		s.suczone.gcoinx2fsm.FsmVariables.GetFsmInt("value").Value = 2;
		cmd("SucZone oncoin coin");
		Assert.Equal(1, count(s.gameui.gnoticeroot, "coinnotice"));
		Assert.Equal(100, coins);
		cmd("wait 1.5");
		Assert.Equal(102, coins);
		Assert.Equal(2, exp);
		Assert.Equal(1f / 50, s.gameui.gshake.GetComponent<UISlider>().value);
	}

	[Fact]
	public void A_level_up_drops_coins_and_a_gem_five_seconds_later()
	{
		load("game");
		// 60 exp reaches level 1. The drop FSM's coin count is still 0 at 4.5 seconds and 30 at 5,
		// so the drop lands on the five-second mark.
		cmd("Level addexp 60");
		Assert.Equal("1", text(s.gameui.glevel));
		Assert.Equal(1, count(s.gameui.gleveluproot, "levelup"));
		cmd("wait 4.5");
		Assert.Equal(0, s.coinmng.gdropcoinfsm.FsmVariables.GetFsmInt("coin").Value);
		cmd("wait 0.5");
		Assert.Equal(30, s.coinmng.gdropcoinfsm.FsmVariables.GetFsmInt("coin").Value);
		Assert.Equal("drop", s.gemmng.gemfsm.ActiveStateName);
	}

	[Fact]
	public void The_slot_machine_stops_on_the_result_pays_and_spins_the_queue()
	{
		load("game");
		// The second coin, inserted during a spin, is queued. Clearing the state name lets the
		// last assert see the queued spin start, not the state left from the first.
		cmd("SlotMachine oninsertcoin");
		Assert.Equal("spin", s.slotmachine.gslotmacfsm.ActiveStateName);
		cmd("SlotMachine onresult 0");
		cmd("SlotMachine oninsertcoin");
		s.slotmachine.gslotmacfsm.ActiveStateName = "";
		Assert.Contains("slot machine: 0 0 0", cmd("wait 2"));
		// Result 0 stops on 0 0 0 and drops between 10 and 60 coins.
		Assert.InRange(s.coinmng.gdropcoinfsm.FsmVariables.GetFsmInt("coin").Value, 10, 60);
		cmd("wait 3");
		Assert.Equal("spin", s.slotmachine.gslotmacfsm.ActiveStateName);
	}

	[Fact]
	public void A_monster_reward_gives_experience_and_its_hp_bar_follows_it()
	{
		load("game");
		cmd("Spawn reward 5");
		Assert.Equal(5, exp);
		GameObject bar = s.gameui.gnoticeroot.transform.Find("hpbar(Clone)").gameObject;
		// Moving the monster's noticeroot moves its hp bar within 0.1 seconds. After destroyhpbar,
		// Unity's bool conversion of the destroyed bar is false.
		GameObject.Find("monster").transform.Find("noticeroot").position = new Vector3(7, 1, 0);
		cmd("wait 0.1");
		Assert.Equal(7f, bar.transform.position.x);
		cmd("HpBar destroyhpbar");
		Assert.False(bar);
	}

	[Fact]
	public void Shaking_spends_the_gauge_and_vibrates()
	{
		load("game");
		// A shake costs ten points, so twelve points make one shake. Spending it vibrates and
		// leaves 2 of 50 on the gauge.
		for (int i = 0; i < 12; i++) s.shaker.addshake(1);
		Assert.Equal("1", text(s.gameui.gshake));
		Assert.Contains("vibrate", cmd("GameUI onshakeclick"));
		Assert.Equal(2f / 50, s.gameui.gshake.GetComponent<UISlider>().value);
		// The alarm turns off once no full shake is left.
		Assert.Equal("off", s.shaker.galarmfsm.ActiveStateName);
	}

	[Fact]
	public void The_coin_shop_sells_coins_for_gems()
	{
		load("game");
		// Twenty gems buy coin1, which adds 450 to the starting 100 and leaves no gems.
		s.gemmng.addgem(20);
		cmd("CoinShopUI oncoinclick coin1");
		Assert.Equal(550, coins);
		Assert.Equal(0, gems);
		Assert.Equal("550", text(s.coinshopui.gcoin));
		Assert.Equal(get("buyok"), dialog);
		// With no gems the shop says nogem and the coins stay put.
		cmd("CoinShopUI oncoinclick coin0");
		Assert.Equal(get("nogem"), dialog);
		Assert.Equal(550, coins);
		// At the coin cap the purchase is refused with maxcoin, and the 10 gems stay unspent.
		s.coinmng.gmaxcoin = 550;
		s.gemmng.addgem(10);
		cmd("CoinShopUI oncoinclick coin0");
		Assert.Equal(get("maxcoin"), dialog);
		Assert.Equal(10, gems);
	}

	[Fact]
	public void A_gem_pack_is_credited_only_when_google_play_is_paid()
	{
		load("game");
		// Payment is stubbed through testpay. Unpaid, the pack fails and nothing is credited;
		// paid, gem2 credits 40 gems.
		cmd("GemShopUI ongemclick gem2");
		Assert.Equal(get("purchasefail"), dialog);
		Assert.Equal(0, gems);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.testpay = true;
		cmd("GemShopUI ongemclick gem2");
		Assert.Equal(get("purchasesuccess"), dialog);
		Assert.Equal(40, gems);
	}

	[Fact]
	public void A_power_up_spends_its_gems_and_closes_the_panel()
	{
		load("game");
		s.gemmng.addgem(3);
		// Damage up costs 3 gems, sets uptime to 15 and hides ItemUI, so GameObject.Find no longer
		// finds it.
		cmd("ItemUI ondmgupclick");
		Assert.Equal(0, gems);
		Assert.Equal(15f, s.stage.gdmgupfsm.FsmVariables.GetFsmFloat("uptime").Value);
		Assert.False(GameObject.Find("ItemUI"));
	}

	[Fact]
	public void The_prize_menu_shows_the_eggs_and_sells_one_on_yes()
	{
		// egg4count 2 shows as X2, and gencoinup with no saved level shows LV0.
		setprefs("egg4count", 2);
		load("game");
		cmd("MenuUI onprizeclick");
		Assert.Equal("X2", text(s.eggui.getitem("egg4")));
		Assert.Equal("LV0", text(s.eggui.getitem("gencoinup")));
		cmd("EggUI oneggclick egg4");
		Assert.Equal(get("sellegg"), dialog);
		// No keeps the egg. Yes sells one for 10 coins (100 to 110) and the label drops to X1. At
		// the cap, selling is refused with maxcoin.
		cmd("ConfirmUI onnoclick");
		Assert.Equal(2, prefs("egg4count"));
		cmd("EggUI oneggclick egg4");
		cmd("ConfirmUI onyesclick");
		Assert.Equal(1, prefs("egg4count"));
		Assert.Equal(110, coins);
		Assert.Equal("X1", text(s.eggui.getitem("egg4")));
		s.coinmng.gmaxcoin = 110;
		cmd("EggUI oneggclick egg4");
		Assert.Equal(get("maxcoin"), dialog);
	}

	[Fact]
	public void The_gift_box_needs_an_ad_or_a_gem_and_pays_its_gift()
	{
		load("game");
		// No ad is ready, so the video path fails. gmaxgem is set to 1 so one added gem fits under
		// the cap; the gem path spends it and starts the gift FSM.
		cmd("GiftBox onadclick");
		Assert.Equal(get("watchvideofail"), dialog);
		s.gemmng.gmaxgem = 1;
		s.gemmng.addgem(1);
		cmd("GiftBox ongemclick");
		Assert.Equal(0, gems);
		Assert.Equal("gift", GameObject.Find("giftfsm").GetComponent<PlayMakerFSM>().ActiveStateName);
		// Gift results pay at once: 30 coins (100 to 130) with the earncoin message, then 5 gems.
		cmd("GiftBox ongiftcoinresult 30");
		Assert.Equal(string.Format(get("earncoin"), 30), dialog);
		Assert.Equal(130, coins);
		cmd("GiftBox ongiftgemresult 5");
		Assert.Equal(5, gems);
	}

	[Fact]
	public void Settings_switch_music_and_vibration_and_show_them_after_a_restart()
	{
		load("game");
		cmd("MenuUI onsettingclick");
		// onsoundclick switches vibration off. Both choices survive a reload and show as the off
		// children in the settings panel.
		cmd("Setting onmusicclick");
		Assert.False(s.sound.gmusic.isPlaying);
		cmd("Setting onsoundclick");
		load("game");
		Assert.False(s.sound.gmusic.isPlaying);
		cmd("MenuUI onsettingclick");
		Assert.True(s.setting.gmusicobj.transform.Find("off").gameObject.activeSelf);
		Assert.True(s.setting.gsoundobj.transform.Find("off").gameObject.activeSelf);
		Assert.False(s.setting.gsoundobj.transform.Find("on").gameObject.activeSelf);
	}

	[Fact]
	public void The_leaderboard_hides_the_titles_banner_and_reports_the_failed_sign_in()
	{
		load("title");
		// These actions run after the title finishes loading. Rate opens a market link. The
		// leaderboard button hides banner 1 and, since sign-in fails, shows googlepluserror.
		cmd("Title onloadingend");
		Assert.Contains("open: market://details?id=", cmd("MenuUI onrate"));
		Assert.Contains("admob: banner 1 hidden", cmd("MenuUI ongoogleplus"));
		Assert.Equal(get("googlepluserror"), dialog);
	}

	[Fact]
	public void The_stage_refills_coins_and_drops_gifts()
	{
		load("game");
		// At 40 coins the refill check starts regencoin with a 30 second timer. The gift check
		// waits 300 seconds, and gengift drops prize2.
		s.coinmng.gcoin = 40;
		cmd("Stage gencoinitcheck");
		Assert.Equal("regencoin", s.stage.gregencoinfsm.ActiveStateName);
		Assert.Equal(30f, s.stage.gregencoinfsm.FsmVariables.GetFsmFloat("time").Value);
		cmd("Stage gengiftcheck");
		Assert.Equal(300f, s.stage.gregengiftfsm.FsmVariables.GetFsmFloat("time").Value);
		cmd("Stage gengift");
		Assert.Equal("drop", s.stage.gprize2fsm.ActiveStateName);
	}

	[Fact]
	public void The_reset_button_clears_the_save_and_skips_the_next_one()
	{
		setprefs("gem", 5);
		load("game");
		// ontestgem adds 10 gems (5 to 15), and ontestlevelup adds one level.
		cmd("GameUI ontestgem");
		Assert.Equal(15, gems);
		cmd("GameUI ontestlevelup");
		Assert.Equal(1, level);
		cmd("GameUI ontestinit");
		// Yes on ontestinit clears the gems. The following quit leaves level at 0, not the 1
		// reached above, and isinitgame at 0.
		cmd("ConfirmUI onyesclick");
		Assert.Equal(0, prefs("gem"));
		cmd("quit");
		Assert.Equal(0, prefs("level"));
		Assert.Equal(0, PlayerPrefs.GetInt("isinitgame"));
	}

	[Fact]
	public void The_confirm_dialog_runs_the_callers_action_once_on_yes()
	{
		load("game");
		int runs = 0;
		// showok shows only the ok button, and onokclick closes the dialog.
		s.confirmui.showok("hello");
		Assert.True(s.confirmui.gok.activeSelf);
		Assert.False(s.confirmui.gyes.activeSelf);
		cmd("ConfirmUI onokclick");
		Assert.Null(dialog);
		// grunfun runs on the first yes only, since a second yes/no answered yes leaves runs at 1.
		s.confirmui.grunfun = () => runs++;
		s.confirmui.showyesno("sure?");
		Assert.False(s.confirmui.gok.activeSelf);
		cmd("ConfirmUI onyesclick");
		s.confirmui.showyesno("again?");
		cmd("ConfirmUI onyesclick");
		Assert.Equal(1, runs);
	}
}
