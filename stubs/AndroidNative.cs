// Stand-in for the Android native plug-in (its event dispatcher, Google Play billing and sign-in,
// AdMob, the native dialog and utilities), a store asset no package serves, and for the services
// behind it, which are not rebuilt: billing answers unpaid, AdMob has no ad ready, sign-in always
// fails, and the native dialog waits for the person at the example (`dialog yes|no`). Each prints
// one line for what it is asked. Only a test's own call sets a purchase to pay (testpay), a price
// (testprices) or an interstitial ad ready (testadready).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data;
		public EventDispatcher dispatcher;
	}

	public class EventDispatcher : MonoBehaviour
	{
		Dictionary<string, List<Action<CEvent>>> glisteners = new Dictionary<string, List<Action<CEvent>>>();

		public void addEventListener(string eventName, Action<CEvent> handler)
		{
			if (!glisteners.ContainsKey(eventName)) glisteners[eventName] = new List<Action<CEvent>>();
			glisteners[eventName].Add(handler);
		}

		public void removeEventListener(string eventName, Action<CEvent> handler)
		{
			if (glisteners.ContainsKey(eventName)) glisteners[eventName].Remove(handler);
		}

		public void dispatch(string eventName, object data)
		{
			if (!glisteners.ContainsKey(eventName)) return;
			foreach (Action<CEvent> handler in glisteners[eventName].ToArray())
				handler(new CEvent { data = data, dispatcher = this });
		}
	}
}

// one object of the type, kept across scenes
public static class SA_Singleton<T> where T : Component, new()
{
	static T ginstance;

	public static T instance
	{
		get
		{
			if (ginstance) return ginstance;
			GameObject go = new GameObject(typeof(T).Name);
			UnityEngine.Object.DontDestroyOnLoad(go);
			ginstance = go.AddComponent<T>();
			return ginstance;
		}
	}
}

public class BillingResult
{
	public bool isSuccess;
	public string message;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string price;
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
}

public class AndroidInAppPurchaseManager : EventDispatcher
{
	public bool testpay;
	public Dictionary<string, string> testprices = new Dictionary<string, string>();
	public AndroidInventory inventory = new AndroidInventory();
	List<string> gskus = new List<string>();

	public void addProduct(string SKU) { gskus.Add(SKU); }

	public void loadStore(string base64EncodedPublicKey)
	{
		Debug.Log("google play billing: connected");
		dispatch("on_billing_setup_finished", new BillingResult { isSuccess = true });
	}

	public void retrieveProducDetails()
	{
		Debug.Log("google play billing: product details");
		inventory.products.Clear();
		foreach (string sku in gskus)
			inventory.products.Add(new GoogleProductTemplate { SKU = sku, price = testprices.ContainsKey(sku) ? testprices[sku] : "" });
		dispatch("on_retrieve_produc_finished", new BillingResult { isSuccess = true });
	}

	public void purchase(string SKU)
	{
		Debug.Log("google play billing: purchase " + SKU + (testpay ? ", paid" : ", unpaid"));
		// The result is dispatched inside purchase, before it returns, whereas Google Play answers
		// only after the person acts in its purchase screen.
		dispatch("on_product_purchased", new BillingResult { isSuccess = testpay, message = testpay ? "" : "unpaid" });
	}

	public void consume(string SKU)
	{
		Debug.Log("google play billing: consume " + SKU);
		dispatch("on_product_consumed", new BillingResult { isSuccess = true });
	}
}

public class GooglePlayResult
{
	public bool isSuccess;
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
}

public class GooglePlayConnection : EventDispatcher
{
	public static bool CheckState() { return false; }

	public void connect()
	{
		Debug.Log("google play: sign-in failed");
		dispatch("connection_result_received", new GooglePlayConnectionResult());
	}
}

public class GooglePlayManager : EventDispatcher
{
	public static bool IsLeaderboardsDataLoaded { get { return false; } }

	public void LoadLeaderBoards()
	{
		Debug.Log("google play: leaderboards not loaded, not signed in");
		dispatch("leaderboards_loaded", new GooglePlayResult());
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		Debug.Log("google play: score " + score + " not submitted, not signed in");
		dispatch("score_submited", new GooglePlayResult());
	}

	public void ShowLeaderBoardsUI() { Debug.Log("google play: leaderboards"); }
}

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog : EventDispatcher
{
	// the open dialog, which the person answers
	public static AndroidDialog current;

	public static AndroidDialog Create(string title, string message)
	{
		Debug.Log("dialog: " + title + " / " + message + " (yes/no)");
		current = new GameObject("AndroidDialog").AddComponent<AndroidDialog>();
		return current;
	}

	public void answer(AndroidDialogResult result)
	{
		current = null;
		Destroy(gameObject);
		dispatch("complete", result);
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) { Debug.Log("open: " + url); }
}

public class GoogleMobileAdBanner
{
	public int id;

	public void Hide() { Debug.Log("admob: banner " + id + " hidden"); }
}

public class AndroidAdMobController : EventDispatcher
{
	public bool testadready;
	List<GoogleMobileAdBanner> gbanners = new List<GoogleMobileAdBanner>();

	public GoogleMobileAdBanner CreateAdBanner(string adUnitId)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner { id = gbanners.Count + 1 };
		gbanners.Add(banner);
		Debug.Log("admob: banner " + banner.id + " shown");
		return banner;
	}

	public GoogleMobileAdBanner GetBanner(int id) { return gbanners.Find(b => b.id == id); }

	public void LoadInterstitialAd(string adUnitId)
	{
		// The loaded event is dispatched within the call, whereas a real ad loads over the network
		// and reports later.
		if (testadready) dispatch("interstitial_loaded", null);
		else Debug.Log("admob: no interstitial ad");
	}

	public void ShowInterstitialAd()
	{
		Debug.Log("admob: interstitial ad shown");
		// The closed event is dispatched at once, whereas a real interstitial closes only when the
		// person dismisses it.
		dispatch("interstitial_closed", null);
	}
}
