/*
 * Pays for gem items through the NIAP extension. nstorepayrequest keeps the caller's callback and
 * asks for payment of the product that gemidtoinappid picks for the item index. A successful
 * payment is then consumed with the purchase's own JSON text and signature, and only a successful
 * consume runs the kept callback. A cancel or either failure shows the localized purchasefail
 * message through the confirm UI instead. The callback field holds one request at a time, so a
 * second request before the first finishes replaces it, and Start initializes the extension only
 * when the gem shop's store type is 2.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NStore : MonoBehaviour
{
  public System.Action gresultgemconsume;
  
  public virtual void Start ()
  {
    if(Single.inst.gemshopui.gstoretype == 2) {
      string publickey = "YOUR_NSTORE_PUBLIC_KEY";	
      NIAPNativeExtension.Instance.initialize(publickey);
    }
  }
  
  public virtual void Update ()
  {
  }
  
  public virtual void nstorepayrequest ( System.Action inresultgemconsume, int inval )
  {
    gresultgemconsume = inresultgemconsume;
    string productid = gemidtoinappid(inval).ToString();
    string developerPayload = "payLoad!@#$";
    int quantity = 100;

    NIAPNativeExtension.Instance.requestPayment(productid, quantity, developerPayload, onreqpaysuccess, onreqpaycancel, onreqpayfail );
  }
  
  public virtual void onreqpaysuccess ( NIAPPurchase result )
  {
    UnityEngine.Debug.Log(("onreqpaysuccess//" + result));
    NIAPNativeExtension.Instance.requestConsume(result.getOriginalPurchaseAsJsonText(), result.getSignature(), onconsumesuc, onconsumefail);
  }
  
  public virtual void onconsumesuc ( NIAPResult rt )
  {
    UnityEngine.Debug.Log(("onconsumesuc//" + rt));
    gresultgemconsume();
  }
  
  public virtual void onconsumefail ( NIAPResultError rt )
  {
    UnityEngine.Debug.Log("onconsumefail");
    Single.inst.confirmui.showok(Localization.Get("purchasefail"));
  }  
  
  public virtual void onreqpaycancel ( NIAPResult rt )
  {
    UnityEngine.Debug.Log("onreqpaycancel");
    Single.inst.confirmui.showok(Localization.Get("purchasefail"));
  }
  
  public virtual void onreqpayfail ( NIAPResultError rt )
  {
    UnityEngine.Debug.Log("onreqpayfail//");
    Single.inst.confirmui.showok(Localization.Get("purchasefail"));
  }

  /// <summary>
  /// Item indexes 0 to 5 each map to one fixed product id; any other index leaves null.
  /// </summary>
  public virtual string gemidtoinappid ( int inval )
  {
    string instr = null;
    switch(inval) {
    case 0:
        instr = "1000017749"; 
        break;
    case 1:
        instr = "1000017753";
        break;
    case 2:
        instr = "1000017754";
        break;
    case 3:
        instr = "1000017755";
        break;
    case 4:
        instr = "1000017756";
        break;
    case 5:
        instr = "1000017757";
        break;
    }
    return instr;
  }
}
