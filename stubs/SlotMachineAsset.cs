// Stand-in for the slot machine asset (SWP_SlotMachine), a store asset no package serves: the
// reels spin when StartStopReels is called, stop on their fixed values two seconds of game time
// later, and OnReelsFinished fires with the machine's object.
using System;
using UnityEngine;

public class SWP_Reel
{
	public int FixedReelValue;
}

public class SWP_SlotMachine : MonoBehaviour
{
	public SWP_Reel[] AllReels;
	public bool IsSpinning;
	public event Action<GameObject> OnReelsFinished;
	float gstoptime;

	public void StartStopReels()
	{
		IsSpinning = true;
		gstoptime = Time.time + 2f;
	}

	void Update()
	{
		if (!IsSpinning || Time.time < gstoptime) return;
		IsSpinning = false;
		Debug.Log("slot machine: " + AllReels[0].FixedReelValue + " " + AllReels[1].FixedReelValue + " " + AllReels[2].FixedReelValue);
		OnReelsFinished(gameObject);
	}
}
