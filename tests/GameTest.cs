using System;
using System.IO;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with empty PlayerPrefs, fresh plug-in singletons and stores that do not pay,
// builds a scene as the example does and drives it with the example's commands.
public abstract class GameTest
{
	StringWriter gout = new StringWriter();

	protected GameTest()
	{
		Engine.reset();
		Console.SetOut(gout);
		Engine.gbuildscene = Scenes.build;
		Scenes.gstoretype = 0;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Advertisements.Advertisement.testready = false;
		com.skplanet.iap.unity.MainActivity.testpay = false;
		NIAPNativeExtension.Instance.testpay = false;
	}

	protected static Single s { get { return Single.inst; } }

	protected void load(string scene)
	{
		Engine.loadscene(scene);
		Engine.frame();
	}

	// runs the example's command and gives what it printed
	protected string cmd(string line)
	{
		int start = gout.GetStringBuilder().Length;
		Program.command(line);
		return gout.ToString().Substring(start);
	}

	protected static string text(GameObject go) { return ((UILabel)go.GetComponentInChildren(typeof(UILabel))).text; }

	// the confirm dialog's text, or null when it is closed
	protected static string dialog { get { return s.confirmui.gameObject.activeSelf ? s.confirmui.gcontent.text : null; } }

	protected static string get(string key) { return Localization.Get(key); }

	protected static int gems { get { return s.gemmng.ggem; } }

	protected static int coins { get { return s.coinmng.gcoin; } }

	protected static int level { get { return s.level.glevel; } }

	protected static int exp { get { return s.level.gexp; } }

	protected static int prefs(string key) { return ObscuredPrefs.GetInt(key, 0); }

	protected static void setprefs(string key, int value) { ObscuredPrefs.SetInt(key, value); }

	protected static GameObject field { get { return s.coinmng.GetComponent<LoadSaveData>().gsaveroot; } }

	protected static int count(GameObject parent, string name)
	{
		int n = 0;
		foreach (Transform t in parent.transform) if (t.name.StartsWith(name)) n++;
		return n;
	}
}
