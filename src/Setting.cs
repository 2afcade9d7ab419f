/*
 * Keeps the settings panel's two toggles in step with the "music" and "vibration" PlayerPrefs
 * flags, where any nonzero value means on and a missing key counts as on. setup redraws each
 * toggle by activating its "on" or "off" child. onopen shows the panel and redraws it, since the
 * flags can change while it is hidden. The click handlers flip the stored flag and the visuals
 * together.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Setting : MonoBehaviour
{
  /// <summary>
  /// Both toggle objects need children named exactly "on" and "off"; Transform.Find returns null
  /// otherwise, and reading gameObject from it throws.
  /// </summary>
  public GameObject gmusicobj;
  public GameObject gsoundobj;
  
  public virtual void Start ()
  {
    setup();
  }
  
  public virtual void setup ()
  {
    int ifmusicon = UnityEngine.PlayerPrefs.GetInt("music", 1);
    if(ifmusicon != 0) {
      gmusicobj.transform.Find("on").gameObject.SetActive(true);
      gmusicobj.transform.Find("off").gameObject.SetActive(false);
    } else {
      gmusicobj.transform.Find("on").gameObject.SetActive(false);
      gmusicobj.transform.Find("off").gameObject.SetActive(true);
    }
    int ifvibeon = UnityEngine.PlayerPrefs.GetInt("vibration", 1);
    if(ifvibeon != 0) {
      gsoundobj.transform.Find("on").gameObject.SetActive(true);
      gsoundobj.transform.Find("off").gameObject.SetActive(false);
    } else {
      gsoundobj.transform.Find("on").gameObject.SetActive(false);
      gsoundobj.transform.Find("off").gameObject.SetActive(true);
    }
  }
  
  public virtual void onopen ()
  {
    gameObject.SetActive(true);
    setup();
  }
  
  public virtual void Update ()
  {
  }
  
  /// <summary>
  /// The flag is written before playmusic is called, because Sound.playmusic rereads "music" and
  /// plays only when it is nonzero; reversing the order would leave music silent when turning it
  /// on.
  /// </summary>
  public virtual void onmusicclick ()
  {
    int ifmusicon = UnityEngine.PlayerPrefs.GetInt("music", 1);
    if(ifmusicon != 0) {
      gmusicobj.transform.Find("on").gameObject.SetActive(false);
      gmusicobj.transform.Find("off").gameObject.SetActive(true);
      UnityEngine.PlayerPrefs.SetInt("music", 0);
      Single.inst.sound.stopmusic();
    } else {
      gmusicobj.transform.Find("on").gameObject.SetActive(true);
      gmusicobj.transform.Find("off").gameObject.SetActive(false);
      UnityEngine.PlayerPrefs.SetInt("music", 1);
      Single.inst.sound.playmusic();
    }
  }
  
  /// <summary>
  /// Only the "vibration" flag changes here; Shaker reads that key before vibrating the handheld.
  /// </summary>
  public virtual void onsoundclick ()
  {
    int ifvibeon = UnityEngine.PlayerPrefs.GetInt("vibration", 1);
    if(ifvibeon != 0) {
      gsoundobj.transform.Find("on").gameObject.SetActive(false);
      gsoundobj.transform.Find("off").gameObject.SetActive(true);
      UnityEngine.PlayerPrefs.SetInt("vibration", 0);
    } else {
      gsoundobj.transform.Find("on").gameObject.SetActive(true);
      gsoundobj.transform.Find("off").gameObject.SetActive(false);
      UnityEngine.PlayerPrefs.SetInt("vibration", 1);
    }
  }
}
