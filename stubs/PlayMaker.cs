// Stand-in for PlayMaker, the visual state machines (FSMs) of the game's scenes (a store asset no
// package serves). The FSMs' graphs live in Unity scenes, which are not written here, so SendEvent
// moves the FSM to the state named by the event and prints one line; the variables are kept.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public FsmVariables FsmVariables = new FsmVariables();
	public string ActiveStateName = "";

	public void SendEvent(string fsmEventName)
	{
		ActiveStateName = fsmEventName;
		Debug.Log("fsm " + name + ": " + fsmEventName);
	}
}

public class FsmVariables
{
	public Dictionary<string, FsmInt> gints = new Dictionary<string, FsmInt>();
	public Dictionary<string, FsmFloat> gfloats = new Dictionary<string, FsmFloat>();

	public FsmInt GetFsmInt(string name)
	{
		if (!gints.ContainsKey(name)) gints[name] = new FsmInt();
		return gints[name];
	}

	public FsmFloat GetFsmFloat(string name)
	{
		if (!gfloats.ContainsKey(name)) gfloats[name] = new FsmFloat();
		return gfloats[name];
	}
}

public class FsmInt
{
	public int Value;
}

public class FsmFloat
{
	public float Value;
}
