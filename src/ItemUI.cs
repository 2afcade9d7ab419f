/*
 * Sells timed boosts for gems. Each click handler checks the gem total against a fixed cost, then
 * either takes the gems and starts the boost or shows a no-gem message. It then hides the panel
 * through onclose, whether or not the purchase went through. The costs are 3 for damage up, 2 for
 * coin generation, 5 for double coins, 4 for the dozer, 6 for win up and 2 for wall up.
 */
using UnityEngine;

[System.Serializable]
public partial class ItemUI : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{	
	}

	// Update is called once per frame
	void Update ()
	{	
	}

	public void ondmgupclick()
	{
		int     lval;
		int     lgem;
		int     lgemloss;

		lval = 3;

		lgem = Single.inst.gemmng.ggem;
		lgemloss = lgem - lval;
		
		// lgemloss is the total left after paying and may be zero: 3 gems buy this 3-gem boost and
		// leave 0, while 2 gems show the message.
		if( lgemloss >= 0 )
		{
			Single.inst.gemmng.addgem( -lval );
			Single.inst.stage.damageup(15.0f);
		}
		else
		{
			Single.inst.confirmui.showok( Localization.Get( "nogem" ) );
		}

		
		onclose();
	}

	public void ongenupclick()
	{
		int     lval;
		int     lgem;
		int     lgemloss;
		
		lval = 2;
		
		lgem = Single.inst.gemmng.ggem;
		lgemloss = lgem - lval;
		
		if( lgemloss >= 0 )
		{
			Single.inst.gemmng.addgem( -lval );
			Single.inst.coinmng.gencoinup( 15 );
		}
		else
		{
			Single.inst.confirmui.showok( Localization.Get( "nogem" ) );
		}

		
		onclose();
	}

	public void oncoinx2click()
	{
		int     lval;
		int     lgem;
		int     lgemloss;
		
		lval = 5;
		
		lgem = Single.inst.gemmng.ggem;
		lgemloss = lgem - lval;
		
		if( lgemloss >= 0 )
		{
			Single.inst.gemmng.addgem( -lval );
			Single.inst.suczone.coinx2( 15.0f );
		}
		else
		{
			Single.inst.confirmui.showok( Localization.Get( "nogem" ) );
		}

		
		onclose();
	}
	
	public void ondozerclick()
	{
		int     lval;
		int     lgem;
		int     lgemloss;
		
		lval = 4;
		
		lgem = Single.inst.gemmng.ggem;
		lgemloss = lgem - lval;

		if( lgemloss >= 0 )
		{
			Single.inst.gemmng.addgem( -lval );
			Single.inst.stage.dozer();
		}
		else
		{
			Single.inst.confirmui.showok( Localization.Get( "nogem" ) );
		}
		
		onclose();
	}

	public void onwinupclick()
	{
		int     lval;
		int     lgem;
		int     lgemloss;
		
		lval = 6;
		
		
		lgem = Single.inst.gemmng.ggem;
		lgemloss = lgem - lval;
		

		if( lgemloss >= 0 )
		{
			Single.inst.gemmng.addgem( -lval );
			Single.inst.slotmachine.winup(15.0f);
		}
		else
		{
			// This handler uses the yes/no dialog for the no-gem message, where the others use the
			// OK dialog.
			Single.inst.confirmui.showyesno( Localization.Get( "nogem" ) );
		}
		
		onclose();
	}

	public void onclose()
	{
		// Deactivating the GameObject hides the panel; every purchase handler ends here.
		gameObject.SetActive( false );
	}

	public void onwallupclick()
	{
		int     lval;
		int     lgem;
		int     lgemloss;
		
		lval = 2;
		
		lgem = Single.inst.gemmng.ggem;
		lgemloss = lgem - lval;
		
		if( lgemloss >= 0 )
		{
			Single.inst.gemmng.addgem( -lval );
			Single.inst.stage.wallup(15.0f);
		}
		else
		{
			Single.inst.confirmui.showok( Localization.Get( "nogem" ) );
		}
		
		onclose();
	}
}
