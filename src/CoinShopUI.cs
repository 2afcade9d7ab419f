/*
 * Trades gems for coins in a shop panel. The clicked button's name picks one of six packs, and the
 * gem balance is checked against that pack's price. On success, coins are added and gems taken
 * through the coin and gem managers, and both labels are then refreshed.
 */
using UnityEngine;

public class CoinShopUI : MonoBehaviour {

	public GameObject ggem;
	public GameObject gcoin;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void oncoinclick() {
		string inname = UIButton.current.gameObject.name;
		int igstockgem = Single.inst.gemmng.ggem;
		// Buying stops once coins reach gmaxcoin. Below that a whole pack is added even if it
		// passes the cap, because addcoin checks only the balance before adding.
		if(Single.inst.coinmng.gcoin >= Single.inst.coinmng.gmaxcoin)
		{
			Single.inst.confirmui.showok(Localization.Get("maxcoin"));
			return;
		}

		// Packs rise in steps of 10 gems and 250 coins, from 10 gems for 200 coins up to 60 gems
		// for 1450 coins.
		if(inname=="coin0")
		{
			if(igstockgem >= 10)
			{
				Single.inst.coinmng.addcoin(200);
				Single.inst.gemmng.addgem(-10);
				Single.inst.confirmui.showok(Localization.Get("buyok"));
			}else
			{
				Single.inst.confirmui.showok(Localization.Get("nogem"));
			}
		}else if(inname == "coin1")
		{
			if(igstockgem >= 20)
			{
				Single.inst.coinmng.addcoin(450);
				Single.inst.gemmng.addgem(-20);
				Single.inst.confirmui.showok(Localization.Get("buyok"));
			}else
			{
				Single.inst.confirmui.showok(Localization.Get("nogem"));
			}
		}else if(inname == "coin2")
		{
			if(igstockgem >= 30)
			{
				Single.inst.coinmng.addcoin(700);
				Single.inst.gemmng.addgem(-30);
				Single.inst.confirmui.showok(Localization.Get("buyok"));
			}else
			{
				Single.inst.confirmui.showok(Localization.Get("nogem"));
			}
		}else if(inname == "coin3")
		{
			if(igstockgem >= 40)
			{
				Single.inst.coinmng.addcoin(950);
				Single.inst.gemmng.addgem(-40);
				Single.inst.confirmui.showok(Localization.Get("buyok"));
			}else
			{
				Single.inst.confirmui.showok(Localization.Get("nogem"));
			}
		}else if(inname == "coin4")
		{
			if(igstockgem >= 50)
			{
				Single.inst.coinmng.addcoin(1200);
				Single.inst.gemmng.addgem(-50);
				Single.inst.confirmui.showok(Localization.Get("buyok"));
			}else
			{
				Single.inst.confirmui.showok(Localization.Get("nogem"));
			}
		}else if(inname == "coin5")
		{
			if(igstockgem >= 60)
			{
				Single.inst.coinmng.addcoin(1450);
				Single.inst.gemmng.addgem(-60);
				Single.inst.confirmui.showok(Localization.Get("buyok"));
			}else
			{
				Single.inst.confirmui.showok(Localization.Get("nogem"));
			}
		}

		// Runs after every click that gets past the max check, including failed buys and names
		// that match no pack.
		updategemcoin();
	}

	/// <summary>
	/// Both labels are re-read from the managers rather than computed here, so they always match
	/// the stored balances.
	/// </summary>
	public virtual void updategemcoin() {
		int igstockcoin = Single.inst.coinmng.gcoin;
		int igstockgem = Single.inst.gemmng.ggem;
		
		UILabel inui = gcoin.GetComponentInChildren(typeof(UILabel)) as UILabel;
		inui.text = igstockcoin.ToString();
		
		inui = ggem.GetComponentInChildren(typeof(UILabel)) as UILabel;
		inui.text = igstockgem.ToString();
	}
}
