/*
 * Grants a reward worth inval; zero returns at once. Otherwise the Level component always gains
 * inval experience. Half the time there is also a drop: a prize one time in ten, or else a random
 * number of coins.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Spawn : MonoBehaviour
{
  public virtual void Start ()
  {
  }
  
  public virtual void Update ()
  {  
  }
  
  public virtual void reward ( int inval )
  {
    if(inval == 0)  return;
    int rand = UnityEngine.Random.Range(0, 100);
    if(rand < 50) {
      rand = UnityEngine.Random.Range(0, 100);
      if(rand < 10) {
        Single.inst.slotmachine.prizewin();
      } else {
        // Integer Random.Range excludes its upper bound, so inval+1 lets inval itself be drawn;
        // inval 5 drops 0 to 5 coins.
        rand = UnityEngine.Random.Range(0, (inval+1));
        Single.inst.coinmng.dropcoin(rand);
      }
    }
    ((Level)Single.inst.stage.GetComponent(typeof(Level))).addexp(inval);
  }
}
