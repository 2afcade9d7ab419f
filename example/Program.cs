// The example: plays Unity's part for the game in a terminal. It loads the title scene, runs the
// engine's loop and reads a command a line (see the README); `show` prints the screen as text.
// Arguments: [playerprefs file] [--store 0|1|2] [--offline]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// A prefs file named on the command line replaces this; with two, the last one wins.
		PlayerPrefs.gfile = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			// --store consumes the next word as its number.
			if (args[i] == "--store") Scenes.gstoretype = int.Parse(args[++i]);
			else if (args[i] == "--offline") Application.internetReachability = NetworkReachability.NotReachable;
			else PlayerPrefs.gfile = args[i];
		}
		Engine.gbuildscene = Scenes.build;
		Engine.loadscene("title");
		// Runs Start on the title scene's components before the first command is read.
		Engine.frame();
		string line;
		while (!Engine.gisquit && (line = Console.ReadLine()) != null)
			command(line);
		// At the end of input, quitting here still runs OnApplicationQuit and saves the prefs
		// file.
		if (!Engine.gisquit) Application.Quit();
	}

	// runs one command, then a frame
	public static void command(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		KeyCode key;
		// Any word but yes answers a dialog with NO; a key name that KeyCode lacks, matched
		// without case, falls through to a script call.
		if (words[0] == "wait")
			Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "show")
			show();
		else if (words[0] == "quit")
			Application.Quit();
		else if (words[0] == "key" && Enum.TryParse(words[1], true, out key))
			Engine.keyup(key);
		else if (words[0] == "dialog" && AndroidDialog.current)
			AndroidDialog.current.answer(words[1] == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
		else if (words[0] == "dialog")
			Console.WriteLine("no dialog is open");
		else
			call(words);
		// wait has already run its own frames, and show must not move the game on.
		if (words[0] != "wait" && words[0] != "show" && !Engine.gisquit) Engine.frame();
	}

	// <Script> <method> [arg]: as a button or an FSM's message would call it
	static void call(string[] words)
	{
		Type type = typeof(Single).Assembly.GetType(words[0]);
		Component script = null;
		// The first object in creation order that has the script wins, inactive objects included.
		if (type != null && typeof(MonoBehaviour).IsAssignableFrom(type))
			foreach (GameObject go in Engine.gobjects)
				script = script ?? go.GetComponent(type);
		if (!script)
		{
			Console.WriteLine("no script " + words[0] + " in the scene");
			return;
		}
		MethodInfo method = null;
		foreach (MethodInfo m in type.GetMethods())
			if (words.Length > 1 && m.Name == words[1] && (method == null || m.GetParameters().Length == words.Length - 2)) method = m;
		if (method == null)
		{
			Console.WriteLine("no method " + (words.Length > 1 ? words[1] : "") + " in " + words[0]);
			return;
		}
		ParameterInfo[] parameters = method.GetParameters();
		if (parameters.Length > words.Length - 2)
		{
			Console.WriteLine(words[1] + " needs an argument");
			return;
		}
		object[] args = new object[parameters.Length];
		GameObject obj = words.Length > 2 ? find(words[2]) : null;
		// A missing object is an error only where it is used: a method without parameters, pressed
		// as that object's button, or a GameObject parameter; other parameters take the word
		// itself.
		if (words.Length > 2 && !obj && (args.Length == 0 || parameters[0].ParameterType == typeof(GameObject)))
		{
			Console.WriteLine("no object " + words[2]);
			return;
		}
		try
		{
			if (args.Length == 0 && obj)
				UIButton.current = obj.GetComponent<UIButton>() ?? obj.AddComponent<UIButton>();
			else if (args.Length == 1)
				args[0] = parameters[0].ParameterType == typeof(GameObject) ? obj : Convert.ChangeType(words[2], parameters[0].ParameterType, CultureInfo.InvariantCulture);
			IEnumerator routine = method.Invoke(script, args) as IEnumerator;
			// Invoke only makes a coroutine's iterator; starting it is what runs the body.
			if (routine != null) ((MonoBehaviour)script).StartCoroutine(routine);
		}
		catch (Exception e)
		{
			// Invoke wraps the script's own exception in TargetInvocationException; a conversion
			// error has no inner one.
			e = e.InnerException ?? e;
			Console.WriteLine(words[0] + "." + words[1] + ": " + e.GetType().Name + ": " + e.Message);
		}
	}

	// an object by its path (prefabs/egg3), else by its name, an active one first
	static GameObject find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Engine.gobjects)
			if (path(go.transform) == name) return go;
		foreach (GameObject go in Engine.gobjects)
			if (go.name == name && (!found || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
		return found;
	}

	static string path(Transform t)
	{
		// For example, prefabs/egg3 for egg3 under the root named prefabs.
		return t.parent == null ? t.name : path(t.parent) + "/" + t.name;
	}

	// each active label, slider, FSM and music source, by the path of its object, then the field
	static void show()
	{
		foreach (GameObject go in Engine.gobjects.ToArray())
			if (go.transform.parent == null) show(go.transform);
		GameObject field = GameObject.Find("field");
		if (!field) return;
		SortedDictionary<string, int> kinds = new SortedDictionary<string, int>();
		// Counts the field's children by name and lists them in sorted order: two coin and one gem
		// give field: 2 coin 1 gem.
		foreach (Transform t in field.transform)
			kinds[t.name] = kinds.ContainsKey(t.name) ? kinds[t.name] + 1 : 1;
		string line = "field:";
		foreach (KeyValuePair<string, int> kind in kinds) line += " " + kind.Value + " " + kind.Key;
		Console.WriteLine(line);
	}

	static void show(Transform t)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string line = "";
		UILabel label = t.GetComponent<UILabel>();
		UISlider slider = t.GetComponent<UISlider>();
		PlayMakerFSM fsm = t.GetComponent<PlayMakerFSM>();
		AudioSource audio = t.GetComponent<AudioSource>();
		if (label && label.text != "") line += " \"" + label.text + "\"";
		if (slider) line += " [" + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "]";
		if (fsm)
		{
			if (fsm.ActiveStateName != "") line += " state " + fsm.ActiveStateName;
			foreach (var v in fsm.FsmVariables.gints) line += " " + v.Key + "=" + v.Value.Value;
			foreach (var v in fsm.FsmVariables.gfloats) line += " " + v.Key + "=" + v.Value.Value;
		}
		if (audio) line += audio.isPlaying ? " playing" : " stopped";
		// A label prints its path even with empty text; an object with nothing to show is skipped,
		// but its children are still visited.
		if (label || line != "") Console.WriteLine(path(t) + line);
		foreach (Transform child in t) show(child);
	}
}
