/*
 * An egg inventory panel whose egg counts and five special levels live in obscured prefs under
 * "egg<n>count" and "<name>level". Each special uses a block of four eggs: wallup 0–3, gencoinup
 * 4–7, damageup 8–11, coinx2 12–15 and winup 16–19. Level-ups cost eggs or gems, and selling an
 * egg gives 10 coins. Both gem level-ups and sales confirm through the shared popup by setting its
 * grunfun and remembering the clicked button in gselectobj. After each change, counts and notices
 * are redrawn.
 */
using UnityEngine;

public partial class EggUI : MonoBehaviour {

	//알 20개의 그룹...(LV제한.)
	public GameObject[] gegggrpary;
	/// <summary>
	/// Set on click before the popup opens; upgradelevel and sellegg read its name, so they depend
	/// on it being set.
	/// </summary>
	private GameObject gselectobj;	//선택한 타일.

	// Use this for initialization
	public virtual void Start () {
	
	}

	/// <summary>
	/// Overwrites the saved counts for eggs 4 to 7 and the gencoinup level with fixed values.
	/// </summary>
	public virtual void test() {
		Debug.Log("test");
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg4count", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg5count", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg6count", 0);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg7count", 1);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("gencoinuplevel", 0);
	}

	// Update is called once per frame
	public virtual void Update () {
	}

	public virtual GameObject getitem(string inname) {
		// Returns the first direct child with a matching name across all groups, or null when none
		// matches.
		foreach(GameObject ingrp in gegggrpary)
		{
			foreach(Transform intr in ingrp.transform)
			{
				if(intr.gameObject.name == inname)
				{
					return intr.gameObject;
				}
			}
		}
		return null;


	}

	public virtual void onopen() {
		gameObject.SetActive(true);
		updatecount();
		updatelvupnotice();
	}

	//Egg 4개가 모두 레벨보다 많으면 스페셜 레벨업 알림을 보여준다.
	public virtual void updatelvupnotice() {
		string[] specialary = {"wallup", "gencoinup", "damageup", "coinx2", "winup"};
		for(int i=0; i<specialary.Length; i++)
		{
			int iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(specialary[i]+"level", 0);
			bool isisup = true;
			// The notice shows only when all four eggs of the block have more than the current
			// level; i*4+j gives the same blocks as onspecialclick.
			for(int j=0; j<4; j++)
			{
				if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("egg"+(i*4+j)+"count", 0) <= iglvcnt)
					isisup = false;
			}
			getitem(specialary[i]).transform.Find("notice").gameObject.SetActive(isisup);
		}
	}

	//Egg수량을 가져온다.
	public virtual void updatecount() {

		foreach(GameObject ingrp in gegggrpary)
		{
			foreach(Transform intr in ingrp.transform)
			{
				string inname = intr.gameObject.name;
				// Children whose names contain "egg" show their count as "X<count>"; every other
				// child is read as a special and shows "LV<level>".
				if(inname.Contains("egg"))
				{
					//Egg : 갯수
					int iggcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"count", 0);
					UILabel inui = intr.GetComponentInChildren(typeof(UILabel)) as UILabel;
					inui.text = "X"+iggcnt;
				}else
				{
					int iglvcnt=0;
					switch (inname)
					{
					case "wallup":
						iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"level", 0);
						break;
					case "gencoinup":
						iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"level", 0);
						break;
					case "damageup":
						iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"level", 0);
						break;
					case "coinx2":
						iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"level", 0);
						break;
					case "winup":
						iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"level", 0);
						break;
					}
					UILabel inui = intr.GetComponentInChildren(typeof(UILabel)) as UILabel;
					
					inui.text = "LV"+iglvcnt;


				}
			}
		}
	}

	//special level up
	public virtual void onspecialclick() {
		string inname = UIButton.current.gameObject.name;
		
		//기본 Egg index....
		int igeggstkidx = 0;
		//월장-벽돌벨 올리는데 드는 Egg는 0~3번 부터시작
		switch (inname)
		{
		case "wallup":
			igeggstkidx = 0;
			break;
		case "gencoinup":
			igeggstkidx = 4;
			break;
		case "damageup":
			igeggstkidx = 8;
			break;
		case "coinx2":
			igeggstkidx = 12;
			break;
		case "winup":
			igeggstkidx = 16;
			break;
		}

		// A level-up needs each of the four eggs to have a count greater than the current level.
		int iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"level", 0);
		int igcnt1 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("egg"+(igeggstkidx )+"count", 0);
		int igcnt2 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("egg"+(igeggstkidx+1 )+"count", 0);
		int igcnt3 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("egg"+(igeggstkidx+2 )+"count", 0);
		int igcnt4 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("egg"+(igeggstkidx+3 )+"count", 0);

		bool isisup = true;
		//하나라도 모자르면 업 실패함.
		if(igcnt1 <= iglvcnt)
			isisup = false;
		if(igcnt2 <= iglvcnt)
			isisup = false;
		if(igcnt3 <= iglvcnt)
			isisup = false;
		if(igcnt4 <= iglvcnt)
			isisup = false;

		string strcontent = null;
		//재료는 다 있음.
		if(isisup)
		{
			// The level is raised first, so each egg loses the new level. Example: at level 2 with
			// counts 5, 3, 4 and 6, all exceed 2, giving level 3 and counts 2, 0, 1 and 3.
			iglvcnt++;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(inname+"level", iglvcnt);
			igcnt1-=iglvcnt;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg"+(igeggstkidx )+"count",igcnt1);
			igcnt2-=iglvcnt;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg"+(igeggstkidx+1 )+"count",igcnt2);
			igcnt3-=iglvcnt;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg"+(igeggstkidx+2 )+"count",igcnt3);
			igcnt4-=iglvcnt;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("egg"+(igeggstkidx+3 )+"count",igcnt4);

			//리스트에 업데이트
			updatecount();
			updatelvupnotice();
			//컨펌창에 팝업
			strcontent = Localization.Get("levelup");
			Single.inst.confirmui.showok( strcontent);

		}else //재료가 모자를 때 보석으로 레벨을 올릴수 있는 창.
		{
			gselectobj = UIButton.current.gameObject;
			Single.inst.confirmui.grunfun = upgradelevel;
			// The gem offer costs five times the next level: from level 2, the prompt shows level
			// 3 for 15 gems.
			strcontent = string.Format(Localization.Get("upgradelevel"), (iglvcnt+1), ((iglvcnt+1)*5)); 
			Single.inst.confirmui.showyesno(strcontent);
		}
	}

	//레벨기준이다
	public virtual void upgradelevel() {
		int igstock = Single.inst.gemmng.ggem;
		string inname = gselectobj.name;
		//보석으로 레벨업 할수 있는지 체크
		int iglvcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"level", 0);
		// The same cost as in the prompt, recomputed from the saved level when yes is pressed.
		int igcost  = (iglvcnt+1)*5;
		//보석이 충분하면 Egg를 소모하지 않고 레벨업.
		if(igstock >= igcost ){
			// The gem path raises the level without touching any egg counts.
			Single.inst.gemmng.addgem(-igcost);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(inname+"level", iglvcnt+1);

			updatecount();
			updatelvupnotice();

		}else{
			string strcontent = Localization.Get("nogem");
			Single.inst.confirmui.showok(strcontent);
		}
	}

	public virtual void sellegg() {
		string inname = gselectobj.name;
		// Selling removes one egg and adds 10 coins through addcoin.
		int iggcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"count", 0);
		iggcnt --;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(inname+"count", iggcnt);
		Single.inst.coinmng.addcoin(10);
		updatecount();
		gselectobj = null;
	}


	public virtual void oneggclick() {
		string inname = UIButton.current.gameObject.name;
		
		//Egg : 갯수
		int iggcnt = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(inname+"count", 0);
		// Only eggs with a nonzero count can be sold. At max coins the sale is refused, because
		// addcoin would drop the 10-coin gain.
		if(iggcnt != 0)
		{
			if(Single.inst.coinmng.gcoin >= Single.inst.coinmng.gmaxcoin)
			{
				Single.inst.confirmui.showok(Localization.Get("maxcoin"));
				return;
			}
			gselectobj = UIButton.current.gameObject;
			Single.inst.confirmui.grunfun = sellegg;
			string strcontent = Localization.Get("sellegg");
			Single.inst.confirmui.showyesno(strcontent);
		}
	}
}
