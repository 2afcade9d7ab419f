// Stand-in for the OneStore in-app purchase library on the Android side, a billing service, which
// is not rebuilt. AndroidJavaClass("com.skplanet.iap.unity.MainActivity") calls this class; it
// answers as the Android side does, by a message back to the OneStore object's
// onestorepurchasecomplete: a code that is not "0" (unpaid). Only a test's own call sets it to pay.
using UnityEngine;

namespace com.skplanet.iap.unity
{
	public static class MainActivity
	{
		public static bool testpay;

		public static int onestorepayrequest(string appId, string productId)
		{
			Debug.Log("onestore: pay " + productId + (testpay ? ", paid" : ", unpaid"));
			GameObject.Find("OneStore").SendMessage("onestorepurchasecomplete", testpay ? "0" : "1");
			return 0;
		}
	}
}
