/*
 * Runs a gem purchase through the Android in-app purchase manager as a chain of events. consumegem
 * or getgemprice stores a callback and loads the store with the joined key fragments. The
 * setup-finished event then requests product details, and the details event either reports prices
 * or starts the purchase. A successful purchase is consumed, and only then does the consume
 * callback run. Each callback field doubles as a busy flag: only one price query and one purchase
 * can be pending at a time, and the field is cleared when that flow ends.
 */
using UnityEngine;

public class Billing : MonoBehaviour {

	/// <summary>
	/// Product ids registered with the store; gconsumeindex points into this array, so the purchase
	/// and the following consume always use the same entry.
	/// </summary>
	public string[] ggempdtary;
	public System.Action gresultgemprice;
	public System.Action gresultgemconsume;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredString[] gmarketkeyary;

	private int gconsumeindex;
	// Use this for initialization
	public virtual void Start () {

		if(Application.isEditor)
			return;

		initgoogle();

	}

	public virtual void initgoogle() {
		// Products and listeners are registered only when the gem shop's store type is 0; for any
		// other value none of the handlers below is ever called.
		if(Single.inst.gemshopui.gstoretype != (0))
			return;

		// a list of marketable products that you create on Portal
		foreach(string pdtname in ggempdtary)
		{
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(pdtname);
		}

		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", onproductpurchase);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", onproductconsume);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", onbillingconnect);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", onretriveproduct);
	}
	
	public virtual void onproductconsume(UnionAssets.FLE.CEvent e) {
		BillingResult result = e.data as BillingResult;

		//	3. Process result
		if(result.isSuccess) {
			// The callback runs before the field is cleared, so a consumegem call made from inside
			// it is still refused as busy.
			gresultgemconsume();
			gresultgemconsume = null;
		}
		else {
			Single.inst.confirmui.showok(Localization.Get("consumefail"));
			gresultgemconsume = null;
		}

	}

	public virtual void onproductpurchase(UnionAssets.FLE.CEvent e) {

		BillingResult result = e.data as BillingResult;
		
		//	3. Process result
		if(result.isSuccess) {
			// The bought item is consumed at once, which leads to onproductconsume; the caller's
			// callback runs only after that consume succeeds.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(ggempdtary[gconsumeindex]); 
		}
		else {

			Debug.Log(result.message);
			Single.inst.confirmui.showok(Localization.Get("purchasefail"));
			gresultgemconsume = null;
		}
	}

	// Update is called once per frame
	public virtual void Update () {
	
	}

	/// <summary>
	/// Returns at once while an earlier purchase callback is still set, so a repeated click starts
	/// nothing.
	/// </summary>
	public virtual void consumegem(System.Action inresultgemconsume, int inconsumeindex) {

		//진행중인 구매가 있는지 체크
		if(gresultgemconsume != null)
			return;

		gresultgemconsume = inresultgemconsume;
		gconsumeindex = inconsumeindex;
		//키 조각을 합친다.
		string gbase64strkey = null;
		// Fragments are joined in array order; += on a null string treats it as empty, so the
		// result is just the concatenation.
		for(int i=0; i<gmarketkeyary.Length; i++)
		{
			gbase64strkey += (string)gmarketkeyary[i];
		}

		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(gbase64strkey);
	}


	public virtual void getgemprice(System.Action inresultgemprice) {
		//진행중인 가격 조회가 있는지 체크
		if(gresultgemprice != null)
			return;
		gresultgemprice = inresultgemprice;
		//키 조각을 합친다.
		string gbase64strkey = null;
		for(int i=0; i<gmarketkeyary.Length; i++)
		{
			gbase64strkey += (string)gmarketkeyary[i];
		}
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(gbase64strkey);
	}

	//가격이나 상세데이터를 로딩했는지 체크함.
	public virtual void onretriveproduct(UnionAssets.FLE.CEvent e) {
		BillingResult result = e.data as BillingResult;
		
		//	3. Process result
		if(result.isSuccess) {
			if(gresultgemprice != null) {
				gresultgemprice();
				gresultgemprice = null;
			}
			
			// A set purchase callback means consumegem started this store load, so the purchase of
			// the remembered product begins here; if a price query was pending too, its callback
			// has already run just above.
			if(gresultgemconsume != null) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(ggempdtary[gconsumeindex]);
			}
		}
	}
	
	//구글결제시스템이 연결 성량능.(beginpurchase)
	public virtual void onbillingconnect(UnionAssets.FLE.CEvent e) {
		
		BillingResult result = e.data as BillingResult;
		
		//	3. Process result
		if(result.isSuccess) {
			// Product details are requested only after a successful setup, and their arrival
			// drives onretriveproduct.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
		}
	}
}
