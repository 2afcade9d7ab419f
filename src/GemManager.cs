/*
 * Holds the gem balance in an obscured int loaded from the "gem" pref, defaulting to 0. Every
 * change goes through addgem, which updates the label and saves at once. drop only sends an event
 * to the gem FSM.
 */
using UnityEngine;

public class GemManager : MonoBehaviour {

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ggem;
	public int gmaxgem;
	
	public PlayMakerFSM gemfsm;
	
	public virtual void Awake () {
		ggem = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("gem", 0);
	}
	
	// Use this for initialization
	public virtual void Start () {
		Single.inst.gameui.updategem(ggem);
	}
	
	// Update is called once per frame
	public virtual void Update () {

	}

	public virtual void addgem(int val) {
		int igstockgem = ggem;
		// Gains are ignored once at or above gmaxgem, while spending is always applied; one gain
		// can still pass the cap.
		if(igstockgem >= gmaxgem && val > 0)
			return;
		
		igstockgem += val;
		ggem = igstockgem;
		Single.inst.gameui.updategem(igstockgem);
		
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("gem", igstockgem);
	}
	

	public virtual void drop() {
		gemfsm.SendEvent("drop");
	}

}
