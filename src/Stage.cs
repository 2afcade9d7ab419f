/*
 * Holds stage-wide effects and timers run through PlayMaker FSMs: wall, dozer and damage-up
 * boosts, and coin and gift regeneration checks. It also picks the language at Awake and asks for
 * confirmation before quitting on Escape/back. Each regeneration check either sends "recheck" to
 * retry later, or sets the FSM's "time" variable and fires its regen event.
 */
using System;
using UnityEngine;
using UnionAssets.FLE;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Stage : MonoBehaviour
{
  public PlayMakerFSM gwallfsm;
  public PlayMakerFSM gdozerfsm;
  public PlayMakerFSM gdmgupfsm;
  public PlayMakerFSM gregencoinfsm;
  public PlayMakerFSM gregengiftfsm;
  public PlayMakerFSM gprize2fsm;
  /// <summary>
  /// Makes the no-connection notice appear only the first time a gift check finds no network.
  /// </summary>
  bool gisnoticeconnect;
  /// <summary>
  /// The open quit dialog; while it is set, Escape does not open another.
  /// </summary>
  AndroidDialog gdialog;
  
  public virtual void Awake ()
  {
    setuplanguage();
  }
  
  public virtual void Start ()
  {
  }
  
  public virtual void Update ()
  {
    if(Input.GetKeyUp(KeyCode.Escape)) {
      // Unity's object bool conversion treats a destroyed dialog as false, so a new one can then
      // be created.
      if(gdialog)   return;
      gdialog = AndroidDialog.Create(Localization.Get("quit"), Localization.Get("quitmsg"));
      gdialog.addEventListener("complete", ondialogquit);
    }
  }
  
  public virtual void ondialogquit ( CEvent e )
  {
    (e.dispatcher as AndroidDialog).removeEventListener("complete", ondialogquit);
    AndroidDialogResult result = (AndroidDialogResult)e.data;

    switch(result) {
    case AndroidDialogResult.YES:
      Application.Quit();
      break;
    case AndroidDialogResult.NO:
      gdialog = null;
      break;
    }
  }
  
  public virtual void gencoinrecheck ()
  {
    // "recheck2" is sent only while the coin FSM is sitting in its "recheck" state.
    if(gregencoinfsm.ActiveStateName == "recheck")
      gregencoinfsm.SendEvent("recheck2");
  }
  
  public virtual void gencoinitcheck ()
  {
    if(Application.internetReachability == NetworkReachability.NotReachable) {
      gregencoinfsm.SendEvent("recheck");
      return;
    }
    float time = 30f;
    int coincnt = Single.inst.coinmng.gcoin;
    // Free coins are given only online and at 50 coins or fewer: 51 sends "recheck", while 50 sets
    // a 30 wait and fires "regencoin".
    if(coincnt > 50) {
      gregencoinfsm.SendEvent("recheck");
      return;
    }
    gregencoinfsm.FsmVariables.GetFsmFloat("time").Value = time;
    gregencoinfsm.SendEvent("regencoin");
  }
  
  public virtual void gengiftcheck ()
  {
    if(Application.internetReachability == NetworkReachability.NotReachable) {
      if(!gisnoticeconnect) {
        gisnoticeconnect = true;
        Single.inst.confirmui.showok(Localization.Get("noconnect"));
      }
      gregengiftfsm.SendEvent("recheck");
      return;
    }
    // Gifts use a 300 wait, ten times the coin wait.
    float time = 300f;
    gregengiftfsm.FsmVariables.GetFsmFloat("time").Value = time;
    gregengiftfsm.SendEvent("regengift");
  }
  
  public virtual void gengift ()
  {
    gprize2fsm.SendEvent("drop");
  }
  
  public virtual void setuplanguage ()
  {
    // Stored language code: 0 means unset, 1 Korean, 2 English. On the first run the system
    // language decides and the choice is saved, so later runs skip detection.
    int lan = PlayerPrefs.GetInt("language", 0);
    if(lan == 0) {
      if(Application.systemLanguage == SystemLanguage.Korean) {
        Localization.language = "Korea";
        PlayerPrefs.SetInt("language", 1);
      } else {
        Localization.language = "English";
        PlayerPrefs.SetInt("language", 2);
      }
    } else if(lan == 1) {
      Localization.language = "Korea";
    } else {
      Localization.language = "English";
    }
  }
  
  public virtual void wallup ( float inval )
  {
    int level = ObscuredPrefs.GetInt("walluplevel", 0);
    // Uses the same formula as the other boosts: inval plus twice the stored wall-up level is
    // added to "waittime".
    gwallfsm.FsmVariables.GetFsmFloat("waittime").Value = gwallfsm.FsmVariables.GetFsmFloat("waittime").Value + (inval + (level*2));
    gwallfsm.SendEvent("up");
  }
  
  public virtual void dozer ()
  {
    gdozerfsm.SendEvent("dozer");
  }
  
  public virtual void damageup ( float inval )
  {
    int level = ObscuredPrefs.GetInt("damageuplevel", 0);
    // For example, 15 at damage-up level 2 adds 19 to "uptime" before firing "up".
    gdmgupfsm.FsmVariables.GetFsmFloat("uptime").Value = gdmgupfsm.FsmVariables.GetFsmFloat("uptime").Value + (inval + (level*2));
    gdmgupfsm.SendEvent("up");
  }
}
