/*
 * Pays for gem items through a Java class of the Android side: onestorepayrequest keeps the
 * caller's callback and calls that class's static onestorepayrequest with the product id for the
 * item index. The result comes back as a string to onestorepurchasecomplete, where "0" runs the
 * kept callback and anything else shows the localized purchasefail message.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OneStore : MonoBehaviour
{
  public System.Action gresultgemconsume;
  
  public virtual void Start ()
  {
    if(Single.inst.gemshopui.gstoretype == 1)
      AndroidJNI.AttachCurrentThread();
  }
  
  public virtual void Update ()
  {
  }

  public virtual void onestorepayrequest ( System.Action inresultgemconsume, int inval )
  {
    gresultgemconsume = inresultgemconsume;
    string productid = gemidtoinappid(inval);
    AndroidJavaClass obj = new AndroidJavaClass("com.skplanet.iap.unity.MainActivity");
    obj.CallStatic<int>("onestorepayrequest", "YOUR_ONESTORE_APP_ID", productid);
  }
  
  public virtual void onestorepurchasecomplete ( string strParam )
  {
    UnityEngine.Debug.Log(("PurchaseComplete//" + strParam));
    if(strParam == "0") {
      gresultgemconsume();
    } else {
      Single.inst.confirmui.showok(Localization.Get("purchasefail"));
    }
  }

  /// <summary>
  /// Indexes 0 to 5 map to fixed ids; any other gives null.
  /// </summary>
  public virtual string gemidtoinappid ( int inval )
  {
    string instr = null;
    switch(inval) {
    case 0:
        instr = "0910032691"; 
        break;
    case 1:
        instr = "0910032710";
        break;
    case 2:
        instr = "0910032711";
        break;
    case 3:
        instr = "0910032712";
        break;
    case 4:
        instr = "0910032713";
        break;
    case 5:
        instr = "0910032714";
        break;
    }
    return instr;
  }
}
