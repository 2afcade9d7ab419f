/*
 * Runs a three-reel slot machine. oninsertcoin queues a spin, and spin copies winval from the
 * win-up FSM into the slot FSM and fires "spin". onresult takes a WINTYPE number, fixes where each
 * reel stops and stops them. When the reels finish, onreelfinish pays out according to the stored
 * result. Three seconds later it spins again if queued spins remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SlotMachine : MonoBehaviour
{
  public SWP_SlotMachine gslotmach;
  public PlayMakerFSM gslotmacfsm;
  public PlayMakerFSM gwinupfsm;
  public PlayMakerFSM gprizefsm;
  public int gwinval;
  /// <summary>
  /// Set by onresult and read by onreelfinish, so a result must arrive before the reels finish or
  /// the previous result is paid again.
  /// </summary>
  WINTYPE gwintype;
  /// <summary>
  /// Count of queued spins: raised by oninsertcoin, capped at 5 there, and lowered by spin.
  /// </summary>
  int gspinnum;
  
  public virtual void Start ()
  {
    gslotmach.OnReelsFinished += onreelfinish;
  }
  
  public virtual void Update ()
  {
  }
  
  public virtual void oninsertcoin ()
  {
    // With 5 already queued, another coin leaves the count at 5. While reels are spinning, the
    // coin only queues and respin starts it later.
    gspinnum++;
    gspinnum = UnityEngine.Mathf.Min(gspinnum, 5);
    if(!gslotmach.IsSpinning) spin();
  }
  
  public virtual void onreelfinish ( UnityEngine.GameObject e )
  {
    switch(gwintype) {
    case WINTYPE.coin:
      coinwin();
      Single.inst.sound.playsound("win");
      break;
    case WINTYPE.prize:
      prizewin();
      Single.inst.sound.playsound("win");
      break;
    case WINTYPE.wall:
      wallwin();
      Single.inst.sound.playsound("win");
      break;
    case WINTYPE.gencoinup:
      gencoinupwin();
      Single.inst.sound.playsound("win");
      break;
    case WINTYPE.dozer:
      dozer();
      Single.inst.sound.playsound("win"); 
      break;
    case WINTYPE.damageup:
      damageup();
      Single.inst.sound.playsound("win");
      break;
    case WINTYPE.coinx2:
      coinx2();
      Single.inst.sound.playsound("win");
      break;
    case WINTYPE.winup:
      winup(15f);
      Single.inst.sound.playsound("win");
      break;
    case WINTYPE.lose:
      break;
    }
    // respin is started after every finish, losses included, so queued spins keep running one
    // after another.
    StartCoroutine(respin());
  }

  public virtual System.Collections.IEnumerator respin () {
    yield return new WaitForSeconds(3f);
    // gspinnum is read after the wait, so coins inserted during the delay are counted.
    if(gspinnum > 0)  spin();
  }
  
  public virtual void winup ( float inval )
  {
    int level = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("winuplevel", 0);
    // Adds inval plus 2 per stored win-up level to the FSM's uptime; for example, 15 at level 3
    // adds 21.
    gwinupfsm.FsmVariables.GetFsmFloat("uptime").Value = gwinupfsm.FsmVariables.GetFsmFloat("uptime").Value + (inval + (level*2));
    gwinupfsm.SendEvent("up");
  }
  
  public virtual void coinx2 ()
  {
    Single.inst.suczone.coinx2(15f);
  }
  
  public virtual void damageup ()
  {
    Single.inst.stage.damageup(15f);
  }

  public virtual void wallwin ()
  {
    Single.inst.stage.wallup(15f);
  }
  
  public virtual void gencoinupwin ()
  {
    Single.inst.coinmng.gencoinup(15);    
  }
  
  public virtual void dozer ()
  {
    Single.inst.stage.dozer();
  }
  
  public virtual void spin ()
  {
    int val = gwinupfsm.FsmVariables.GetFsmInt("winval").Value;
    gslotmacfsm.FsmVariables.GetFsmInt("winval").Value = val;
    gslotmacfsm.SendEvent("spin");
    gspinnum--;
  }
  
  public virtual void lose ()
  {
  }
  
  public virtual void onresult ( int inval )
  {
    // The same number selects the payout type and, for a win, the symbol that all three reels stop
    // on.
    gwintype = (WINTYPE)inval;
    if(gwintype == WINTYPE.lose) {
      // For a loss, the indices 0–7 are shuffled and three entries are popped off as the stop
      // positions for the three reels.
      UnityScript.Lang.Array sa = new UnityScript.Lang.Array();
      for(int i=0; i<8; i++)
        sa.Push(i);
      Single.inst.shufflearray(sa);
      int idx = (int)sa.Pop();
      gslotmach.AllReels[0].FixedReelValue = idx;
      idx = (int)sa.Pop();
      gslotmach.AllReels[1].FixedReelValue = idx;
      idx = (int)sa.Pop();
      gslotmach.AllReels[2].FixedReelValue = idx;
    } else {
      gslotmach.AllReels[0].FixedReelValue = inval;
      gslotmach.AllReels[1].FixedReelValue = inval;
      gslotmach.AllReels[2].FixedReelValue = inval;
    }
    gslotmach.StartStopReels();
  }

  public virtual void coinwin ()
  {
    // Two independent rolls add 30 coins (10%) and 20 coins (20%) on top of the fixed 10, so a
    // coin win drops 10, 30, 40 or 60.
    int rand = UnityEngine.Random.Range(0, 100);
    if(rand < 10)
      Single.inst.coinmng.dropcoin(30);  
    rand = UnityEngine.Random.Range(0, 100);
    if(rand < 20)
      Single.inst.coinmng.dropcoin(20);  
    Single.inst.coinmng.dropcoin(10);  
  }

  public virtual void prizewin ()
  {
    // Increments the FSM's "num" counter before firing "drop".
    gprizefsm.FsmVariables.GetFsmInt("num").Value = gprizefsm.FsmVariables.GetFsmInt("num").Value + 1;
    gprizefsm.SendEvent("drop");
  }
}
