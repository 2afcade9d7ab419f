// Stand-in for NGUI, the UI kit that the game's screens are made with (a store asset no package
// serves): only the members that the scripts call. Localization reads the game's texts from
// Localization.csv beside the program, in NGUI's form: a KEY,English,Korea line, then a line a key.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// the button being pressed
	public static UIButton current;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UICamera : MonoBehaviour
{
	public static Camera mainCamera { get { return Engine.gobjects.Find(go => go.GetComponent<UICamera>())?.GetComponent<Camera>(); } }
}

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
		go.transform.parent = parent.transform;
		return go;
	}
}

public static class Localization
{
	public static string language = "English";
	static List<string[]> gtexts;

	// the text of the key in the current language; an unknown key gives the key itself
	public static string Get(string key)
	{
		if (gtexts == null)
		{
			gtexts = new List<string[]>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv")))
				gtexts.Add(line.Split(new char[] { ',' }, 3));
		}
		int column = Array.IndexOf(gtexts[0], language);
		string[] texts = gtexts.Find(t => t[0] == key);
		return texts == null || column < 0 ? key : texts[column];
	}
}
