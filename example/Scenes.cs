// The game's two scenes, built in code since Unity scene files are not written here. Objects are
// named as the scripts look for them; missing art is a blank object or label, a button's caption
// is its name, and the prefabs wait under an inactive "prefabs" object.
using UnityEngine;

public static class Scenes
{
	// 0 Google Play, 1 OneStore, 2 NStore
	public static int gstoretype;
	/// <summary>
	/// Set by game() before any prefab is made under it; each load of the game scene makes a fresh
	/// one.
	/// </summary>
	static GameObject gprefabs;

	/// <summary>
	/// Engine.loadscene calls this with loading on, so no Awake runs until the whole scene is
	/// wired; any other name builds nothing.
	/// </summary>
	public static void build(string name)
	{
		if (name == "title")
		{
			// The three labels are children of the Title object, which also carries Admob.
			Title title = add<Title>("Title", null);
			title.gameObject.AddComponent<Admob>();
			title.gstartobj = label("start", title.gameObject);
			title.gnoticeobj = label("notice", title.gameObject);
			title.gloadingobj = label("loading", title.gameObject);
		}
		if (name == "game")
			game();
	}

	static GameObject obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	static T add<T>(string name, GameObject parent) where T : Component, new()
	{
		return obj(name, parent).AddComponent<T>();
	}

	// an FSM holding the variables that the scripts read from it; the times are floats
	static PlayMakerFSM fsm(string name, GameObject parent, params string[] variables)
	{
		PlayMakerFSM fsm = add<PlayMakerFSM>(name, parent);
		// Names ending in time become float variables and all others int: uptime, waittime and
		// time are floats, while gencoin, winval and hp are ints.
		foreach (string v in variables)
			if (v.EndsWith("time")) fsm.FsmVariables.GetFsmFloat(v);
			else fsm.FsmVariables.GetFsmInt(v);
		return fsm;
	}

	static GameObject label(string name, GameObject parent, string text = "")
	{
		GameObject go = obj(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	static GameObject button(string name, GameObject parent)
	{
		// The caption is the name, so show prints, for example, UI Root/ConfirmUI/ok "ok".
		return label(name, parent, name);
	}

	static GameObject notice(string name)
	{
		GameObject go = label(name, gprefabs);
		go.AddComponent<TweenPosition>();
		return go;
	}

	static GameObject[] prefabs(params string[] names)
	{
		GameObject[] ary = new GameObject[names.Length];
		// Plain objects under prefabs, in the order given.
		for (int i = 0; i < names.Length; i++) ary[i] = obj(names[i], gprefabs);
		return ary;
	}

	static void game()
	{
		// Made before the UI camera, so Camera.main, the first object with a Camera, is this one.
		obj("Main Camera", null).AddComponent<Camera>();
		GameObject uiroot = obj("UI Root", null);
		GameObject uicamera = obj("Camera", uiroot);
		uicamera.AddComponent<UICamera>();
		Single single = add<Single>("Single", null);
		gprefabs = obj("prefabs", null);
		// Made inactive at once: everything created under it gets no Awake, Start or Update and is
		// not found by GameObject.Find, while a copy made at the root keeps its own active flag
		// and so runs.
		gprefabs.SetActive(false);

		// Each panel is stored both in Single and in a local that the following lines use to wire
		// it.
		GameUI gameui = single.gameui = add<GameUI>("GameUI", uiroot);
		GameObject ui = gameui.gameObject;
		gameui.guicamera = uicamera.AddComponent<Camera>();
		gameui.glevel = label("level", ui);
		gameui.glevelbar = add<UISlider>("levelbar", ui).gameObject;
		gameui.gcoinimg = obj("coinimg", ui);
		gameui.gcointxt = label("coin", ui);
		gameui.ggem = label("gem", ui);
		gameui.gdropcoinprf = label("dropcoincounter", ui);
		gameui.gdropcoinprf.AddComponent<PlayMakerFSM>();
		gameui.gmenuimg = obj("menuimg", ui);
		gameui.ggemimg = obj("gemimg", ui);
		gameui.gstarimg = obj("starimg", ui);
		gameui.gbanner = obj("banner", ui);
		gameui.gshake = label("shake", ui);
		gameui.gshake.AddComponent<UISlider>();
		gameui.gnoticeroot = obj("noticeroot", ui);
		gameui.gleveluproot = obj("leveluproot", ui);
		gameui.glevelupprf = label("levelup", gprefabs);
		// The four coin notices follow the colour order of the coin prefabs below, and the three
		// star notices follow that of the star prefabs.
		gameui.gcoinntprfary = new GameObject[] { notice("coinnotice"), notice("coinbigrednotice"), notice("coinbiggreennotice"), notice("coinbigbluenotice") };
		gameui.gstarntprfary = new GameObject[] { notice("starrednotice"), notice("stargreennotice"), notice("starbluenotice") };
		gameui.geggntprf = notice("eggnotice");
		gameui.ggemntprf = notice("gemnotice");

		ConfirmUI confirmui = single.confirmui = add<ConfirmUI>("ConfirmUI", uiroot);
		// content is kept as the UILabel itself, while the buttons are kept as their objects.
		confirmui.gcontent = add<UILabel>("content", confirmui.gameObject);
		confirmui.gok = button("ok", confirmui.gameObject);
		confirmui.gyes = button("yes", confirmui.gameObject);
		confirmui.gno = button("no", confirmui.gameObject);
		// Switched off only after its children exist; its Awake then waits until it is shown.
		confirmui.gameObject.SetActive(false);

		EggUI eggui = single.eggui = add<EggUI>("EggUI", uiroot);
		string[] specialary = { "wallup", "gencoinup", "damageup", "coinx2", "winup" };
		eggui.gegggrpary = new GameObject[specialary.Length];
		for (int i = 0; i < specialary.Length; i++)
		{
			GameObject grp = eggui.gegggrpary[i] = obj("group" + i, eggui.gameObject);
			// Four egg buttons per group, numbered i*4+j, so group 2 holds egg8 to egg11 and the
			// five groups cover egg0 to egg19.
			for (int j = 0; j < 4; j++) button("egg" + (i * 4 + j), grp);
			// label returns the notice, so the special button stays active and only its notice is
			// hidden.
			label("notice", button(specialary[i], grp)).SetActive(false);
		}
		eggui.gameObject.SetActive(false);

		Setting setting = single.setting = add<Setting>("Setting", uiroot);
		setting.gmusicobj = obj("music", setting.gameObject);
		setting.gsoundobj = obj("sound", setting.gameObject);
		foreach (GameObject go in new GameObject[] { setting.gmusicobj, setting.gsoundobj })
		{
			button("on", go);
			button("off", go);
		}
		setting.gameObject.SetActive(false);

		CoinShopUI coinshopui = single.coinshopui = add<CoinShopUI>("CoinShopUI", uiroot);
		coinshopui.ggem = label("gem", coinshopui.gameObject);
		coinshopui.gcoin = label("coin", coinshopui.gameObject);
		GemShopUI gemshopui = single.gemshopui = add<GemShopUI>("GemShopUI", uiroot);
		gemshopui.ggem = label("gem", gemshopui.gameObject);
		gemshopui.gcoin = label("coin", gemshopui.gameObject);
		gemshopui.ggemitemary = new GameObject[6];
		// Read at build time, so --store must be parsed before the game scene loads.
		gemshopui.gstoretype = gstoretype;
		// Index i gives the coin shop button coini and the gem item gemi with its money label; the
		// six gem items line up with the six billing SKUs.
		for (int i = 0; i < 6; i++)
		{
			button("coin" + i, coinshopui.gameObject);
			gemshopui.ggemitemary[i] = button("gem" + i, gemshopui.gameObject);
			label("money", gemshopui.ggemitemary[i]);
		}

		// ItemUI is not kept in Single; its six buttons are its children.
		GameObject itemui = add<ItemUI>("ItemUI", uiroot).gameObject;
		foreach (string name in new string[] { "dmgup", "genup", "coinx2", "dozer", "winup", "wallup" })
			button(name, itemui);
		single.menuui = add<MenuUI>("MenuUI", uiroot);

		CoinManager coinmng = single.coinmng = add<CoinManager>("CoinManager", null);
		GameObject co = coinmng.gameObject;
		coinmng.gmaxcoin = 9999;
		coinmng.gnoticecoin = label("noticecoin", uiroot);
		coinmng.gnoticecoin.SetActive(false);
		coinmng.gshootcopos = obj("shootcopos", co);
		coinmng.gshootcopos.transform.position = new Vector3(0, 5, 0);
		coinmng.gshootcofsm = fsm("shootcofsm", co);
		coinmng.gdropcoinfsm = fsm("dropcoinfsm", co, "coin");
		coinmng.ggencoinfsm = fsm("gencoinfsm", co, "gencoin");
		coinmng.ggencoinupfsm = fsm("gencoinupfsm", co, "uptime");
		coinmng.gchkcoinshtfsm = fsm("chkcoinshtfsm", co);

		LoadSaveData loadsavedata = co.AddComponent<LoadSaveData>();
		// gsaveroot is the root named field, whose children show counts by name.
		loadsavedata.gsaveroot = obj("field", null);
		loadsavedata.gcoinprfary = prefabs("coin", "coinbigred", "coinbiggreen", "coinbigblue");
		loadsavedata.gstarprfary = prefabs("starred", "stargreen", "starblue");
		loadsavedata.ggemprf = prefabs("gem")[0];
		loadsavedata.geggprfary = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			Egg egg = add<Egg>("egg" + i, gprefabs);
			// eggid equals the object name, egg0 to egg19.
			egg.eggid = egg.name;
			loadsavedata.geggprfary[i] = egg.gameObject;
		}
		loadsavedata.ginitcoin = obj("init", gprefabs);
		for (int i = 0; i < 5; i++)
			obj("coin", loadsavedata.ginitcoin).transform.position = new Vector3(i - 2, 0, 1);
		// The coin prefab is the same object as the first entry of the coin prefab array.
		coinmng.gcoinPrf = loadsavedata.gcoinprfary[0];

		GemManager gemmng = single.gemmng = add<GemManager>("GemManager", null);
		gemmng.gmaxgem = 9999;
		gemmng.gemfsm = fsm("gemfsm", gemmng.gameObject);

		Stage stage = single.stage = add<Stage>("Stage", null);
		GameObject st = stage.gameObject;
		stage.gwallfsm = fsm("wallfsm", st, "waittime");
		stage.gdozerfsm = fsm("dozerfsm", st);
		stage.gdmgupfsm = fsm("dmgupfsm", st, "uptime");
		stage.gregencoinfsm = fsm("regencoinfsm", st, "time");
		stage.gregengiftfsm = fsm("regengiftfsm", st, "time");
		stage.gprize2fsm = fsm("prize2fsm", st);
		Level level = single.level = st.AddComponent<Level>();
		level.gmaxlevel = 200;
		// gamelevel does not end in time, so it is an int.
		level.gcovbeltfsm = fsm("covbeltfsm", st, "gamelevel");
		st.AddComponent<GooglePlus>();

		SlotMachine slotmachine = single.slotmachine = add<SlotMachine>("SlotMachine", null);
		GameObject sm = slotmachine.gameObject;
		slotmachine.gslotmach = add<SWP_SlotMachine>("reels", sm);
		// Three reels, made with new and not as components.
		slotmachine.gslotmach.AllReels = new SWP_Reel[] { new SWP_Reel(), new SWP_Reel(), new SWP_Reel() };
		slotmachine.gslotmacfsm = fsm("slotmacfsm", sm, "winval");
		slotmachine.gwinupfsm = fsm("winupfsm", sm, "winval", "uptime");
		slotmachine.gprizefsm = fsm("prizefsm", sm, "num");

		SucZone suczone = single.suczone = add<SucZone>("SucZone", null);
		suczone.gcoinx2fsm = fsm("coinx2fsm", suczone.gameObject, "value", "uptime");
		// coinx2's value is set to 1 right after it is created.
		suczone.gcoinx2fsm.FsmVariables.GetFsmInt("value").Value = 1;

		Shaker shaker = single.shaker = add<Shaker>("Shaker", null);
		// Besides alarmfsm, Shaker's own object carries an FSM with no variables.
		shaker.gameObject.AddComponent<PlayMakerFSM>();
		shaker.galarmfsm = fsm("alarmfsm", shaker.gameObject);
		shaker.gmaxshakeval = 50;
		shaker.greqshakeval = 10;

		GiftBox giftbox = add<GiftBox>("GiftBox", null);
		giftbox.noticegiftbox = obj("noticegiftbox", giftbox.gameObject);
		giftbox.giftfsm = fsm("giftfsm", giftbox.gameObject);

		Sound sound = single.sound = add<Sound>("Sound", null);
		sound.gmusic = add<AudioSource>("music", sound.gameObject);
		// Named music, so Play prints music plays: music.
		sound.gmusic.clip = new AudioClip { name = "music" };
		string[] soundary = { "click", "levelup", "throwcoin", "win", "take", "prize", "shake", "prize2" };
		sound.gsound = new AudioClip[soundary.Length];
		// One clip per name in array order; for example, index 2 is throwcoin.
		for (int i = 0; i < soundary.Length; i++) sound.gsound[i] = new AudioClip { name = soundary[i] };

		Billing billing = single.billing = add<Billing>("Billing", null);
		// gem_0 to gem_5 line up with gem items 0 to 5.
		billing.ggempdtary = new string[] { "gem_0", "gem_1", "gem_2", "gem_3", "gem_4", "gem_5" };
		billing.gmarketkeyary = new CodeStage.AntiCheat.ObscuredTypes.ObscuredString[] { "YOUR_GOOGLE_PLAY_KEY_PART1", "YOUR_GOOGLE_PLAY_KEY_PART2" };
		single.onestore = add<OneStore>("OneStore", null);
		single.nstore = add<NStore>("NStore", null);
		add<Spawn>("Spawn", null);

		PlayMakerFSM monster = fsm("monster", null, "hp");
		monster.FsmVariables.GetFsmInt("hp").Value = 100;
		// This second noticeroot sits at (3, 2, 0). By name, both find and GameObject.Find reach
		// the GameUI one first, since both are active and that one was made earlier.
		obj("noticeroot", monster.gameObject).transform.position = new Vector3(3, 2, 0);
		HpBar hpbar = add<HpBar>("hpbar", monster.gameObject);
		hpbar.gfsm = monster;
		// The prefab shares the name hpbar with the monster's child; find by name gives the child,
		// which was made first and is active.
		hpbar.ghpbarprf = add<UISlider>("hpbar", gprefabs).gameObject;
		// The prefab's slider starts full, at 1.
		hpbar.ghpbarprf.GetComponent<UISlider>().value = 1;
	}
}
