using System;
using UnityEngine;

[System.Serializable]
public class ShopUI_pre : MonoBehaviour
{
  public ShopUI_pre () {}

  public virtual void Main ()
  {
  }
}
