/*
 * Routes the main menu's buttons. The prize and settings buttons open panels reached through
 * Single.inst, and the rate button opens the app's store rating page. The leaderboard button hides
 * the ad banner and flags the GooglePlus component. Then, if signed in, it submits the current
 * coin count or shows the leaderboards UI, and otherwise it starts a connection.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MenuUI : MonoBehaviour
{
  public virtual void Start ()
  {
  }

  public virtual void Update ()
  {
  }

  public virtual void onprizeclick ()
  {
    Single.inst.eggui.onopen();
  }

  public virtual void onsettingclick ()
  {
    Single.inst.setting.onopen();
  }

  public virtual void onrate ()
  {
    AndroidNativeUtility.OpenAppRatingPage("market://details?id=com.evvidex.coincoco");
  }

  public virtual void ongoogleplus ()
  {
    // The banner id comes from PlayerPrefs, and Hide is skipped when no banner exists for that id.
    int bannerid = UnityEngine.PlayerPrefs.GetInt("admobbannerid");
    GoogleMobileAdBanner banner = SA_Singleton<AndroidAdMobController>.instance.GetBanner(bannerid);
    if(banner != null)  banner.Hide();
    ((GooglePlus)Single.inst.stage.GetComponent(typeof(GooglePlus))).isgoogleclick = true;
    if(GooglePlayConnection.CheckState()) {
      // The score is submitted only once leaderboard data has loaded; until then this press just
      // opens the leaderboards UI.
      if(GooglePlayManager.IsLeaderboardsDataLoaded) {
        int coincnt = Single.inst.coinmng.gcoin;
        SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_LEADERBOARD_ID", coincnt);
      } else {
        SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
      }
    } else {
      SA_Singleton<GooglePlayConnection>.instance.connect();
    }
  }
}
