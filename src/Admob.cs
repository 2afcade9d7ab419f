using UnityEngine;
using UnionAssets.FLE;

[System.Serializable]
public class Admob : MonoBehaviour
{
	public bool gisadsready;

	public virtual void Start()
	{
		// The banner stays through the game; MenuUI hides it by the id kept here.
		GoogleMobileAdBanner banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner("YOUR_ADMOB_BANNER_ID");
		PlayerPrefs.SetInt("admobbannerid", banner.id);

		SA_Singleton<AndroidAdMobController>.instance.addEventListener("interstitial_loaded", oninterstitialloaded);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("interstitial_closed", oninterstitialclosed);
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
	}

	public virtual void oninterstitialloaded( CEvent e)
	{
		gisadsready = true;
	}

	public virtual void showads()
	{
		SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
	}

	// When the ad closes, the game loads as Title.onloadingend would have done.
	public virtual void oninterstitialclosed( CEvent e)
	{
		Application.LoadLevel("game");
	}
}
