/*
 * Handles pickups: each handler shows a notice at the collider's position, and all but onegg wait
 * 1.5 seconds before adding coins, gems or experience through the shared managers reached via
 * Single.inst. Coin pickups are scaled by the "value" integer of gcoinx2fsm, and coinx2 lengthens
 * that machine's "uptime" and sends it "up". Egg counts persist in stored prefs keyed per egg id.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SucZone : MonoBehaviour
{
	public PlayMakerFSM gcoinx2fsm;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Star notice kind 0 pairs with 30 experience; green (kind 1) gives 10 and blue (kind 2) gives
	/// 20.
	/// </summary>
	public virtual IEnumerator onstarred( GameObject incollider)
	{
		Single.inst.gameui.addstarnotice(incollider.transform.position, 0);
		yield return new WaitForSeconds(1.5f);
		(Single.inst.stage.GetComponent(typeof(Level)) as Level).addexp(30);
	}

	public virtual IEnumerator onstargreen( GameObject incollider)
	{
		Single.inst.gameui.addstarnotice(incollider.transform.position, 1);
		yield return new WaitForSeconds(1.5f);
		(Single.inst.stage.GetComponent(typeof(Level)) as Level).addexp(10);
	}

	public virtual IEnumerator onstarblue( GameObject incollider)
	{
		Single.inst.gameui.addstarnotice(incollider.transform.position, 2);
		yield return new WaitForSeconds(1.5f);
		(Single.inst.stage.GetComponent(typeof(Level)) as Level).addexp(20);
	}

	/// <summary>
	/// Coin notice kinds 1, 2 and 3 map to 15, 5 and 10 coins; kind 0 is used by oncoin.
	/// </summary>
	public virtual IEnumerator oncoinbigred( GameObject incollider)
	{
		Single.inst.gameui.addcoinnotice(incollider.transform.position, 1);
		yield return new WaitForSeconds(1.5f);
		Single.inst.coinmng.addcoin(15);
	}

	public virtual IEnumerator oncoinbiggreen( GameObject incollider)
	{
		Single.inst.gameui.addcoinnotice(incollider.transform.position, 2);
		yield return new WaitForSeconds(1.5f);
		Single.inst.coinmng.addcoin(5);
	}

	public virtual IEnumerator oncoinbigblue( GameObject incollider)
	{
		Single.inst.gameui.addcoinnotice(incollider.transform.position, 3);
		yield return new WaitForSeconds(1.5f);
		Single.inst.coinmng.addcoin(10);
	}

	public virtual IEnumerator oncoin( GameObject incollider)
	{
		// Read before the wait, so the multiplier at pickup time applies even if it changes during
		// the delay; with value 2, the player gets 2 coins and 2 experience.
		int valx2 =  gcoinx2fsm.FsmVariables.GetFsmInt("value").Value;
		Single.inst.gameui.addcoinnotice(incollider.transform.position, 0);
		yield return new WaitForSeconds(1.5f);
		Single.inst.coinmng.addcoin(1 * valx2);
		(Single.inst.stage.GetComponent(typeof(Level)) as Level).addexp(1 * valx2);
		Single.inst.shaker.addshake(1);
	}

	public virtual void coinx2( float inval)
	{
		int level = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("coinx2level", 0);
		// Adds inval plus 2 per stored level to the running uptime; for example, inval 5 at level
		// 3 adds 11.
		gcoinx2fsm.FsmVariables.GetFsmFloat("uptime").Value += inval + level * 2f;
		gcoinx2fsm.SendEvent("up");
	}

	/// <summary>
	/// Unlike the other handlers, this runs without a delay, so the count, experience and notice
	/// all happen at once.
	/// </summary>
	public virtual void onegg( GameObject incollider)
	{
		var tempegg = incollider.GetComponent(typeof(Egg)) as Egg;
		// Each egg id gets its own counter, stored under the id followed by "count".
		string eggkey = tempegg.eggid + "count";
		int eggcount = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(eggkey, 0);
		eggcount++;
		// Caps the count at 999, so further pickups at the cap still save 999.
		eggcount = Mathf.Min(eggcount, 999);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(eggkey, eggcount);
		(Single.inst.stage.GetComponent(typeof(Level)) as Level).addexp(1);
		Single.inst.gameui.addeggnotice(incollider.transform.position);
	}

	public virtual IEnumerator ongem( GameObject incollider)
	{
		Single.inst.gameui.addgemnotice(incollider.transform.position);
		yield return new WaitForSeconds(1.5f);
		Single.inst.gemmng.addgem(1);
		(Single.inst.stage.GetComponent(typeof(Level)) as Level).addexp(1);
	}
}
