/*
 * Grants a gift through a PlayMaker FSM, either after the player watches a Unity Ads video or by
 * spending one gem. onadclick shows an ad when one is ready. onadshowresult and ongemclick send
 * the "gift" event to giftfsm. ongiftcoinresult and ongiftgemresult show the earned amount and add
 * it to the coin or gem total.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class GiftBox : MonoBehaviour
{
	public GameObject noticegiftbox;
	public PlayMakerFSM	giftfsm;

	// Use this for initialization
	void Awake()
	{
		if( Advertisement.isSupported ) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
	}

	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	public void onadclick()
	{	
		// An ad is shown only if ads are supported, the default placement is ready and no ad is
		// playing; otherwise the failure message appears at once.
		if( Advertisement.isSupported && Advertisement.IsReady( null ) && !Advertisement.isShowing ) {
			
			Advertisement.Show( null, new ShowOptions() { resultCallback = onadshowresult } );
		
			
		} else {
			Single.inst.confirmui.showok( Localization.Get( "watchvideofail" ) );
		}
	}

	public void onadshowresult( ShowResult inresult )
	{
		switch ( inresult )
		{
		
		case 	ShowResult.Finished:
		
			giftfsm.SendEvent("gift");
			break;

		// A skipped video still grants the gift, the same as a finished one.
		case 	ShowResult.Skipped:
		
			giftfsm.SendEvent("gift");
			break;
		
		case 	ShowResult.Failed:
			Single.inst.confirmui.showok( Localization.Get( "watchvideofail" ) );
			break;
		}
	}

	public void ongemclick()
	{
		int	lval;
		
		lval = Single.inst.gemmng.ggem;
		
		// Needs at least one gem; the gem is taken before the gift event is sent.
		if( lval > 0 )
		{
			Single.inst.gemmng.addgem( -1 );
			giftfsm.SendEvent("gift");
		}
		else
		{
			Single.inst.confirmui.showok( Localization.Get( "nogem" ) );
		}

		
	}

	public void ongiftcoinresult( int inval )
	{
		string lstr;

		lstr = string.Format( Localization.Get( "earncoin" ), inval );
		Single.inst.confirmui.showok( lstr );
		Single.inst.coinmng.addcoin( inval );
	}
	
	public void ongiftgemresult( int inval )
	{
		string lstr;
		
		lstr = string.Format( Localization.Get( "earngem" ), inval );
		Single.inst.confirmui.showok( lstr );		
		Single.inst.gemmng.addgem( inval );
	}
}
