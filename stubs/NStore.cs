// Stand-in for the NStore in-app purchase plug-in (NIAP), a billing service, which is not rebuilt:
// a payment request fails as unpaid. Only a test's own call sets it to pay (testpay).
using System;
using UnityEngine;

public class NIAPPurchase
{
	public string productId;

	public string getOriginalPurchaseAsJsonText() { return "{\"productId\":\"" + productId + "\"}"; }
	public string getSignature() { return ""; }
	public override string ToString() { return getOriginalPurchaseAsJsonText(); }
}

public class NIAPResult
{
	public override string ToString() { return "success"; }
}

public class NIAPResultError
{
	public override string ToString() { return "unpaid"; }
}

public class NIAPNativeExtension
{
	public static NIAPNativeExtension Instance = new NIAPNativeExtension();
	public bool testpay;

	public void initialize(string publicKey) { }

	public void requestPayment(string productId, int quantity, string developerPayload, Action<NIAPPurchase> onPaymentSuccess, Action<NIAPResult> onPaymentCancel, Action<NIAPResultError> onPaymentFail)
	{
		Debug.Log("nstore: pay " + productId + (testpay ? ", paid" : ", unpaid"));
		if (testpay) onPaymentSuccess(new NIAPPurchase { productId = productId });
		else onPaymentFail(new NIAPResultError());
	}

	public void requestConsume(string purchaseJson, string signature, Action<NIAPResult> onSuccess, Action<NIAPResultError> onFail) { onSuccess(new NIAPResult()); }
}
