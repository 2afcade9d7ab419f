/*
 * Plays the background music through gmusic and one-shot effects from gsound. playmusic runs at
 * Start and only plays while the "music" PlayerPrefs flag is nonzero or missing, whereas stopmusic
 * always stops. playsound maps an effect name to a fixed slot in gsound and plays that clip at
 * this object's position.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Sound : MonoBehaviour
{
  public AudioSource gmusic;
  public AudioClip[] gsound;
  
  public virtual void Start ()
  {
    playmusic();
  }
  
  public virtual void Update ()
  {
  }
  
  public virtual void playmusic ()
  {
    int ifmusicon = UnityEngine.PlayerPrefs.GetInt("music", 1);
    if(ifmusicon != 0) gmusic.Play();
  }
  
  public virtual void stopmusic ()
  {
    gmusic.Stop();
  }
  
  public virtual void playsound ( string inname )
  {
    // Effects are gated by a separate "sound" key, where missing means on, so the music flag does
    // not silence them.
    int ifsoundon = UnityEngine.PlayerPrefs.GetInt("sound", 1);
    if(ifsoundon == 0)  return;
    
    // gsound must hold at least 8 clips in this order: click, levelup, throwcoin, win, take,
    // prize, shake, prize2. Names not listed play nothing.
    switch(inname) {
    case "click":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[0], transform.position, 1f);
      break;
    case "levelup":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[1], transform.position, 1f);
      break;
    case "throwcoin":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[2], transform.position, 1f);
      break;
    case "win":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[3], transform.position, 1f);
      break;
    case "take":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[4], transform.position, 1f);
      break;
    case "prize":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[5], transform.position, 1f);
      break;
    case "shake":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[6], transform.position, 1f);
      break;
    case "prize2":
      UnityEngine.AudioSource.PlayClipAtPoint(gsound[7], transform.position, 1f);
      break;
    }
  }
}
