/*
 * Shows the player's coin and gem totals and runs the gem shop. It fills in item prices and sends
 * gem purchases to one of three payment paths, picked by gstoretype. A purchase starts in
 * ongemclick, which stores the clicked button's name in gconsumeobj and calls consumegem with the
 * item index. The payment call is given onresultgemconsume, which reads gconsumeobj back to decide
 * how many gems to add, so a second click before that callback replaces the pending name.
 */
using UnityEngine;
using UnionAssets.FLE;

[System.Serializable]
public class GemShopUI : MonoBehaviour
{
	public GameObject ggem;
	public GameObject gcoin;
	public GameObject[]	ggemitemary;
	/// <summary>
	/// Chooses the payment path in consumegem (0 billing, 1 onestore, 2 nstore; other values start
	/// no payment) and the price source in updategemprice.
	/// </summary>
	public int gstoretype;

	/// <summary>
	/// Button name of the pending purchase, set in ongemclick and read by onresultgemconsume.
	/// </summary>
	string	gconsumeobj;

	// Use this for initialization
	void Start ()
	{	
	}

	// Update is called once per frame
	void Update ()
	{	
	}

	/// <summary>
	/// Writes each manager's total into the first UILabel found under the matching display object.
	/// </summary>
	public void updategemcoin()
	{
		int     lcoin;
		int     lgem;

		lcoin = Single.inst.coinmng.gcoin;
		lgem = Single.inst.gemmng.ggem;
		((UILabel)gcoin.GetComponentInChildren(typeof(UILabel))).text = lcoin.ToString();
		((UILabel)ggem.GetComponentInChildren(typeof(UILabel))).text = lgem.ToString();
	}

	public void updategemprice()
	{
		int     lprice;

		// Store prices are requested only outside the editor, for store type 0, with a reachable
		// network; onresultgemprice fills the labels.
		if( !Application.isEditor
			&& gstoretype == 0
			&& Application.internetReachability != NetworkReachability.NotReachable )
			Single.inst.billing.getgemprice( onresultgemprice );
		
		// Store type 1 shows fixed prices by slot: slot 0 is 900 and each slot adds 1000, so slot
		// 3 is 3900, and any slot past 4 is 5900.
		if( gstoretype == 1 )
		{
			for( int i = 0; i < ggemitemary.Length; i++ )
			{
				switch(i)
				{
					case 0:	lprice = 900;		break;
					case 1:	lprice = 1900;		break;
					case 2:	lprice = 2900;		break;
					case 3:	lprice = 3900;		break;
					case 4:	lprice = 4900;		break;
					default:	lprice = 5900;	break;
				}
				
				((UILabel)ggemitemary[i].transform.Find("money").GetComponentInChildren(typeof(UILabel))).text = lprice.ToString();
			}
		}

	}

	public void onresultgemprice()
	{
		int						lindex;

		foreach( GoogleProductTemplate product in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products)
		{	
			// The slot index is the text after the first underscore of the SKU, so gem_2 updates
			// slot 2; a SKU with no underscore or a non-numeric part throws.
			lindex = int.Parse(product.SKU.Split (new string[] {"_"}, System.StringSplitOptions.None)[1]);
			((UILabel)ggemitemary[lindex].transform.Find("money").GetComponentInChildren(typeof(UILabel))).text = product.price;
		}
	}
	
	public void onresultgemconsume()
	{
		string lstrval = gconsumeobj;
		
		// Gems rise by 15 per tier, from 10 for gem0 to 85 for gem5; an unmatched name adds
		// nothing, but the success message still shows.
		switch( lstrval )
		{
			case "gem0":
				Single.inst.gemmng.addgem(10);
				break;
			case "gem1":
				Single.inst.gemmng.addgem(25);
				break;
			case "gem2":
				Single.inst.gemmng.addgem(40);
				break;
			case "gem3":
				Single.inst.gemmng.addgem(55);
				break;
			case "gem4":
				Single.inst.gemmng.addgem(70);
				break;
			case "gem5":
				Single.inst.gemmng.addgem(85);
				break;
		}

		
		Single.inst.confirmui.showok( Localization.Get( "purchasesuccess" ) );
	}

	public void ongemclick()
	{
		Single.inst.sound.playsound("click");
	
		if( Application.isEditor )
			return;
		
		if( Application.internetReachability == NetworkReachability.NotReachable )
			Single.inst.confirmui.showok( Localization.Get( "nointernet" ) );
		
		GameObject lobj = UIButton.current.gameObject;
		string lstrval = lobj.name;
		
		// Names other than gem0 to gem5 start no purchase and leave gconsumeobj unchanged.
		switch( lstrval )
		{
			case "gem0":
				gconsumeobj = lstrval;
				consumegem( 0 );
				break;
			case "gem1":
				gconsumeobj = lstrval;
				consumegem( 1 );
				break;
			case "gem2":
				gconsumeobj = lstrval;
				consumegem( 2 );
				break;
			case "gem3":
				gconsumeobj = lstrval;
				consumegem( 3 );
				break;
			case "gem4":
				gconsumeobj = lstrval;
				consumegem( 4 );
				break;
			case "gem5":
				gconsumeobj = lstrval;
				consumegem( 5 );
				break;
		}
	}

	public void consumegem( int inval )
	{	
		if( gstoretype == 0 )
			Single.inst.billing.consumegem( onresultgemconsume, inval );
		
		if( gstoretype == 1 )
			Single.inst.onestore.onestorepayrequest( onresultgemconsume, inval );

		if( gstoretype == 2 )
			Single.inst.nstore.nstorepayrequest( onresultgemconsume, inval );
	}
	
	public void	testpay()
	{
	}
}
