using UnityEngine;

[System.Serializable]
public class HpBar : MonoBehaviour
{
	/// <summary>
	/// Prefab copied under the game UI's notice root, one bar per object.
	/// </summary>
	public GameObject ghpbarprf;
	public PlayMakerFSM	gfsm;
	
	GameObject gnoticeroot;

	GameObject gnoticerootui;
	GameObject ghpbarobj;

	int gcurhp;
	int gmaxhp;	//at fsm create

	// Use this for initialization
	void Start ()
	{	
		// Needs a sibling named "noticeroot" under the parent; that object's position anchors the
		// bar.
		gnoticeroot = transform.parent.Find("noticeroot").gameObject;
		gnoticerootui = Single.inst.gameui.gnoticeroot;

		int lhp = gfsm.FsmVariables.GetFsmInt("hp").Value;
		create( lhp );
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Each frame, maps the world anchor to screen space and then into the NGUI camera so the
		// bar follows the object.
		if( ghpbarobj )
		{
			Vector3		lpos;

			// First we get the player's position on the screen
			lpos = Camera.main.WorldToScreenPoint(gnoticeroot.transform.position);
			
			// Then we use that position to convert to the GUI position
			lpos.z = 0;
			Vector3 lguiposition = UICamera.mainCamera.ScreenToWorldPoint( lpos );

			ghpbarobj.transform.position = lguiposition;
		}
	}

	/// <summary>
	/// The bar lives under the UI root, not this object, so it has to be destroyed here on its own.
	/// </summary>
	public void destroyhpbar()
	{
		Destroy( ghpbarobj );
	}
	
	/// <summary>
	/// Resets current HP to full and places the bar right away so it does not appear at the origin
	/// for one frame.
	/// </summary>
	public void create( int inmaxhp )
	{
		gmaxhp = inmaxhp;
		gcurhp = inmaxhp;
		
		Vector3		lpos;

		// First we get the player's position on the screen
		lpos = Camera.main.WorldToScreenPoint(gnoticeroot.transform.position);
		
		// Then we use that position to convert to the GUI position
		lpos.z = 0;
		Vector3 lguiposition = UICamera.mainCamera.ScreenToWorldPoint( lpos );

		ghpbarobj = NGUITools.AddChild( gnoticerootui, ghpbarprf );
		ghpbarobj.transform.position = lguiposition;
	}
}
