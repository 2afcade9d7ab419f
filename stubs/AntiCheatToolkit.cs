// Stand-in for the Anti-Cheat Toolkit (CodeStage), a store asset no package serves: the obscured
// types hold their values as they are, and ObscuredPrefs keeps them in PlayerPrefs, under keys of
// their own.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		int gvalue;
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt { gvalue = value }; }
		public static implicit operator int(ObscuredInt value) { return value.gvalue; }
		public override string ToString() { return gvalue.ToString(); }
	}

	public struct ObscuredString
	{
		string gvalue;
		public static implicit operator ObscuredString(string value) { return new ObscuredString { gvalue = value }; }
		public static implicit operator string(ObscuredString value) { return value.gvalue; }
		public override string ToString() { return gvalue; }
	}

	public static class ObscuredPrefs
	{
		const string gprefix = "obscured.";

		public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(gprefix + key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(gprefix + key, value); }
		public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(gprefix + key, defaultValue); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(gprefix + key, value); }
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
		public static void Save() { PlayerPrefs.Save(); }
	}
}
