/*
 * Keeps the coin balance in an obscured int loaded from saved prefs and refills it for the time
 * the game was closed. While the fire button is held, one coin is spent per shot. Dropped or
 * generated coins are handed to state machines through their FSM variables and events. All
 * spending and gains go through addcoin, which refreshes the coin label and, below 50 coins, asks
 * the stage to recheck coin generation.
 */
using UnityEngine;

public partial class CoinManager : MonoBehaviour {

	public GameObject gnoticecoin;
	//shoot coin
	public GameObject gshootcopos;
	public GameObject gcoinPrf;

	//상단 코인 지급용
	public PlayMakerFSM gshootcofsm;

	//일반 몬스터 코인 지급용
	public PlayMakerFSM gdropcoinfsm;

	//이동하면서 지급하는 용
	public PlayMakerFSM ggencoinfsm;
	
	public PlayMakerFSM ggencoinupfsm;
	public PlayMakerFSM gchkcoinshtfsm;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gcoin;
	public int gmaxcoin;

	//코인 연사
	public float gcoinfirerate = 0;
	public bool giscoinfire = false;

	//상단 코인 지급용
	private Vector3 guserdroppos;

	public virtual void Awake () {
		// Defaults to 100 coins when nothing is saved; offlinecoin runs right after, so the refill
		// sees the loaded value.
		gcoin = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("coin", 100);//100원으로 테스트
		offlinecoin();
	}

	public virtual void oncoinfiredown() {
		giscoinfire = true;
	}
	
	public virtual void oncoinfireup() {
		giscoinfire = false;
	}

	public virtual void offlinecoin() {

		int igcoinstock = gcoin;

		// The refill applies only at 50 coins or fewer, and it never raises the balance above 50.
		if(igcoinstock > 50)
			return;

		string strgametime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("gametime", string.Empty);
		if(strgametime.Length == 0)
			return;
		// The saved time is read as colon-separated year, month, day, hour and minute fields, in
		// that order.
		string[] timeary = strgametime.Split(':');
		if(timeary.Length == 0)
			return;

		int igYear;
		int igMonth;
		int igDay;
		int igHour;
		int igMinite;
		igYear = int.Parse(timeary[0]);
		igMonth = int.Parse(timeary[1]);
		igDay = int.Parse(timeary[2]);
		igHour = int.Parse(timeary[3]);
		igMinite = int.Parse(timeary[4]);
		// A later year, month or day than the saved one sets the balance straight to 50; otherwise
		// the hour and minute difference decides.
		System.DateTime dtNow = System.DateTime.Now;
		
		//Year 비교
		if(dtNow.Year > igYear )
		{
			//50원 지급
			gcoin = 50;
			//게임시간 최신화
			GetComponent<LoadSaveData>().savegametime();
		}
		//Month 비교
		else if(dtNow.Month > igMonth)
		{
			//50원 지급
			gcoin = 50;
			//게임시간 최신화
			GetComponent<LoadSaveData>().savegametime();			
		}
		//Day 비교
		else if(dtNow.Day > igDay)
		{
			//50원 지급
			gcoin = 50;
			//게임시간 최신화
			GetComponent<LoadSaveData>().savegametime();			
		}
		else
		{
			//Hour 비교
			int igProcessCnt = 0;
			// Within the same day, one coin is earned per five whole minutes. Example: saved 10:20
			// with 12 coins, now 11:07 gives 60 + (7 - 20) = 47 minutes, 47 / 5 = 9, so 21 coins.
			int iHourDiff = dtNow.Hour - igHour;
			// An hour earlier than the saved one only updates the saved time and earns nothing.
			if(iHourDiff<0){
				GetComponent<LoadSaveData>().savegametime();
				return;
			}
			igProcessCnt += iHourDiff * 60;
			//Minite 비교
			igProcessCnt += dtNow.Minute - igMinite;

			gcoin = Mathf.Min(igcoinstock + igProcessCnt / 5, 50); 
			GetComponent<LoadSaveData>().savegametime();
		}


	}

	// Use this for initialization
	public virtual void Start () {
		Single.inst.gameui.updatecoinui(gcoin);
	}
	
	// Update is called once per frame
	public virtual void Update () {



		// Fires at most once every 0.5 seconds while held; gcoinfirerate holds the earliest time
		// of the next shot.
		if(giscoinfire && Time.time > gcoinfirerate)
		{
			gcoinfirerate = Time.time + 0.5f;
			coinfire();
		}

	}

	public virtual void dropcoin(int incoin) {
		//확률이 0인게..있을수 있다.
		if(incoin == 0)
			return;

		// The pending amount accumulates in the FSM's "coin" variable, so several drops before the
		// FSM handles "drop" add up.
		int igstock = gdropcoinfsm.FsmVariables.GetFsmInt("coin").Value;
		igstock += incoin;
		gdropcoinfsm.FsmVariables.GetFsmInt("coin").Value = igstock;
		gdropcoinfsm.SendEvent("drop");
	}

	public virtual void coinfire() {
		int igstockcoin = gcoin;
		// With no coins, only the notice is shown and no coin object is spawned.
		if(igstockcoin < 1)
		{
			gnoticecoin.SetActive(true);
			return;
		}

		GameObject go = (GameObject)Instantiate(gcoinPrf, gshootcopos.transform.position, gshootcopos.transform.rotation);
		go.transform.parent = GetComponent<LoadSaveData>().gsaveroot.transform;
		onshootcoin();
	}

	public virtual void onshootcoin() {
		// Each shot costs one coin, and the generated-coin count shown is read from the generator
		// FSM.
		addcoin(-1);
		int igencoin = ggencoinfsm.FsmVariables.GetFsmInt("gencoin").Value;

		ongencoinui(igencoin);
		Single.inst.sound.playsound("throwcoin");
		//코인슈터 코인지급 알람을 끈다.
		gchkcoinshtfsm.SendEvent("work");
	}

	public virtual void ongencoinui(int val) {
		Single.inst.gameui.updategencoinui(val);
	}

	public virtual void addcoin(int incoinval) {
		int igstockcoin = gcoin;
		// Gains are ignored once the balance is at or above gmaxcoin, but one gain can pass it:
		// 1190 with a max of 1200 plus 200 gives 1390. Spending is always applied.
		if(igstockcoin >= gmaxcoin && incoinval > 0)
			return;
		igstockcoin += incoinval;
		gcoin = igstockcoin;
		Single.inst.gameui.updatecoinui(gcoin);
		if(igstockcoin < 50)
			Single.inst.stage.gencoinrecheck();

	}

	public virtual void gencoinup(int inval) {
		//레벨
		int iglv = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("gencoinuplevel", 0);

		// Adds inval plus twice the saved gencoinup level to the FSM's uptime; for example, inval
		// 10 at level 3 adds 16.
		ggencoinupfsm.FsmVariables.GetFsmFloat("uptime").Value += (inval + (iglv * 2)) ;
		ggencoinupfsm.SendEvent("up");
	}


}
