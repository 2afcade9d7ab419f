/*
 * Updates the in-game labels and sliders for level, coins, gems, shake and generated coins, and
 * plays short notice animations. Each notice prefab is added under gnoticeroot at the on-screen
 * spot of a world position, tweened toward its icon, and destroyed after three seconds. Test
 * handlers reset saved data, add gems, or trigger gifts and level-ups through other managers.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {

	//몬스터 마리 수에 따라...(레벨에 따라)..
	public GameObject glevel;
	//체력에 따라...
	public GameObject glevelbar;

	//코인획득에 따라...
	public GameObject gcoinimg;
	public GameObject gcointxt;

	public GameObject ggem;

	//UI 웨이브 노드....Star,Egg,Coin
	public Camera guicamera;
	public GameObject gnoticeroot;
	public GameObject gleveluproot;
	public GameObject glevelupprf;
	public GameObject[] gcoinntprfary;
	public GameObject[] gstarntprfary;
	public GameObject geggntprf;
	public GameObject ggemntprf;

	//game ui menu에서 받는다....
	public GameObject gdropcoinprf;
	public GameObject gmenuimg;
	public GameObject ggemimg;
	public GameObject gstarimg;

	//배너광고
	public GameObject gbanner;

	//shake
	public GameObject gshake;




	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void destroyobj( GameObject obj ) {
		Object.Destroy( obj );
	}

	public virtual void playlevelup() {
		GameObject go = NGUITools.AddChild( gleveluproot, glevelupprf );
		// The level-up effect removes itself after ten seconds.
		Object.Destroy( go, 10 );

		Single.inst.sound.playsound("levelup");
	}

	public virtual void onyestestinit() {
		// Both obscured and plain prefs are cleared and saved; isinitgame is set afterwards so the
		// wipe does not remove it.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		//초기화 플래그를 초기화 시켜줌.
		PlayerPrefs.SetInt("isinitgame", 1);
	}

	public virtual void ontestgift() {
		Single.inst.stage.gengift();
	}


	public virtual void ontestlevelup() {
		Single.inst.level.testlevelup();
	}

	public virtual void ontestinit() {
		// The wipe goes through the confirm popup and runs only when yes is pressed.
		Single.inst.confirmui.grunfun = onyestestinit;
		Single.inst.confirmui.showyesno("초기화");
	}

	public virtual void ontestgem() {
		Single.inst.gemmng.addgem(10);
	}

	public virtual void onshakeclick() {
		Single.inst.shaker.shake();
	}


	public virtual void updategem(int ingem)
	{
		UILabel inui = ggem.GetComponentInChildren(typeof(UILabel)) as UILabel;
		
		inui.text = ingem+"";
	}

	public virtual void updatecoinui(int incoin)
	{
		UILabel inui = gcointxt.GetComponentInChildren(typeof(UILabel)) as UILabel;
		
		inui.text = incoin+"";
	}

	public virtual void updatelevelui(int inlevel, int inexp, int innextexp)
	{
		UILabel inui = glevel.GetComponentInChildren(typeof(UILabel)) as UILabel;

		inui.text = inlevel+"";

		UISlider inslider = glevelbar.GetComponentInChildren(typeof(UISlider)) as UISlider;
		// The slider shows the fraction of the way to the next level; for example, 30 of 120 gives
		// 0.25.
		inslider.value = (float)inexp / innextexp;
	}

	public virtual void updateshakeui(int inshake, int inmaxshake, int inreqshake)
	{
		UILabel inui = gshake.GetComponentInChildren(typeof(UILabel)) as UILabel;

		// Integer division, so the label counts whole required amounts: 25 with 10 required shows
		// 2. The slider uses the maximum instead.
		inui.text = (inshake / inreqshake)+"";

		UISlider inslider = gshake.GetComponentInChildren(typeof(UISlider)) as UISlider;
		inslider.value = (float)inshake / inmaxshake;
	}

	public virtual void updategencoinui(int incoin)
	{
		UILabel inui = gdropcoinprf.GetComponentInChildren(typeof(UILabel)) as UILabel;
		
		inui.text = incoin+"";

		// The alarm turns on when no generated coins are left and off otherwise.
		if(incoin < 1)
			(gdropcoinprf.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM).SendEvent("alarmon");
		else
			(gdropcoinprf.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM).SendEvent("alarmoff");
	}
	

	public virtual void addstarnotice( Vector3 inpos , int intype ) {

		// The world point becomes a screen point through the main camera; z is zeroed, and the UI
		// camera then turns it into a UI-space position.
		Vector3 screenpos = Camera.main.WorldToScreenPoint( inpos );
		screenpos.z = 0;
		Vector3 uipos = guicamera.ScreenToWorldPoint( screenpos );

		// intype indexes the star prefab array, so it must be a valid index there.
		GameObject go = NGUITools.AddChild( gnoticeroot, gstarntprfary[intype] );
		go.transform.position = uipos;


		// The tween runs in world space from the spawn spot to the star icon.
		TweenPosition tp = go.GetComponent( typeof( TweenPosition ) ) as TweenPosition;
		tp.from = uipos;
		tp.to = gstarimg.transform.position;
		tp.worldSpace = true;
		
		Object.Destroy(go, 3.0f);
			
		Single.inst.sound.playsound("take");
	}

	public virtual void addcoinnotice( Vector3 inpos, int intype  ) {
		
		Vector3 screenpos = Camera.main.WorldToScreenPoint( inpos );
		screenpos.z = 0;
		Vector3 uipos = guicamera.ScreenToWorldPoint( screenpos );
		
		// Same path as the star notice, but the coin variant flies to the coin icon.
		GameObject go = NGUITools.AddChild( gnoticeroot, gcoinntprfary[intype] );
		go.transform.position = uipos;
		
		TweenPosition tp = go.GetComponent( typeof( TweenPosition ) ) as TweenPosition;
		tp.from = uipos;
		tp.to = gcoinimg.transform.position;
		tp.worldSpace = true;

		Object.Destroy(go, 3.0f);

		Single.inst.sound.playsound("take");
	}

	public virtual void addeggnotice( Vector3 inpos ) {
		
		Vector3 screenpos = Camera.main.WorldToScreenPoint( inpos );
		screenpos.z = 0;
		Vector3 uipos = guicamera.ScreenToWorldPoint( screenpos );
		
		GameObject go = NGUITools.AddChild( gnoticeroot, geggntprf );
		
		go.transform.position = uipos;
		
		TweenPosition tp = go.GetComponent( typeof( TweenPosition ) ) as TweenPosition;
		tp.from = uipos;
		// Egg notices fly to the menu icon rather than an egg counter.
		tp.to = gmenuimg.transform.position;
		tp.worldSpace = true;


		Object.Destroy(go, 3.0f);

		Single.inst.sound.playsound("take");
	}

	public virtual void addgemnotice( Vector3 inpos ) {	


		Vector3 screenpos = Camera.main.WorldToScreenPoint( inpos );
		screenpos.z = 0;
		Vector3 uipos = guicamera.ScreenToWorldPoint( screenpos );
		
		GameObject go = NGUITools.AddChild( gnoticeroot, ggemntprf );
		
		go.transform.position = uipos;
		
		TweenPosition tp = go.GetComponent( typeof( TweenPosition ) ) as TweenPosition;
		tp.from = uipos;
		// Gem notices fly to the gem icon.
		tp.to = ggemimg.transform.position;
		tp.worldSpace = true;

		
		Object.Destroy(go, 3.0f);
		
		Single.inst.sound.playsound("take");




	}


}
