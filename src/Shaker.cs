/*
 * Tracks a shake meter kept in an ObscuredInt. addshake raises it by one up to gmaxshakeval, and
 * shake spends greqshakeval of it. Both refresh the game UI, and they switch the alarm FSM "on"
 * when the meter is full and "off" after a shake.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class Shaker : MonoBehaviour
{
  private ObscuredInt gshakeval;
  public ObscuredInt greqshakeval;
  public int gmaxshakeval;
  public PlayMakerFSM galarmfsm;
  
  public virtual void Start ()
  {
  }
  
  public virtual void Update ()
  {  
  }
  
  public virtual void shake ()
  {
    // Values are copied into plain ints for the arithmetic. For example, with 7 stored and 5
    // required, a shake leaves 2, while with 4 stored it returns without doing anything.
    int shakecnt = gshakeval;
    int reqshakeval = greqshakeval;
    if(shakecnt < reqshakeval) return;
    int ifvib = UnityEngine.PlayerPrefs.GetInt("vibration", 1);
    if(ifvib != 0)  UnityEngine.Handheld.Vibrate();
    shakecnt -= reqshakeval;
    gshakeval = shakecnt;
    Single.inst.gameui.updateshakeui(gshakeval, gmaxshakeval, greqshakeval);
    ((PlayMakerFSM)GetComponent(typeof(PlayMakerFSM))).SendEvent("shake");
    galarmfsm.SendEvent("off");
  }
  
  public virtual void addshake ( int inval )
  {
    int cnt = gshakeval; 
    cnt++;
    // The clamp keeps cnt at gmaxshakeval, so every call made while full sends "on" to the alarm
    // again.
    cnt = UnityEngine.Mathf.Min(cnt, gmaxshakeval);
    gshakeval = cnt;
    Single.inst.gameui.updateshakeui(gshakeval, gmaxshakeval, greqshakeval);
    if(cnt == gmaxshakeval)  galarmfsm.SendEvent("on");
  }
}
