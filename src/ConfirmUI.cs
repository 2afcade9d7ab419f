/*
 * One shared popup shows a message either with a single OK button or with yes and no. The caller
 * sets grunfun before showing it, the action runs only on yes, and every way of closing clears it.
 */
using UnityEngine;

public class ConfirmUI : MonoBehaviour {

	public System.Action grunfun;
	public GameObject gok;
	public GameObject gyes;
	public GameObject gno;
	public UILabel gcontent;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void showok(string incontent) {
		show(incontent, true);
	}

	public virtual void showyesno(string incontent) {
		show(incontent, false);
	}

	public virtual void show(string incontent, bool isok) {
		gcontent.text = incontent;
		gok.SetActive(isok);
		gyes.SetActive(!isok);
		gno.SetActive(!isok);
		gameObject.SetActive(true);
	}

	public virtual void onokclick() {
		onclose();
	}

	public virtual void onnoclick() {
		onclose();
	}

	//yes면 grunfun을 한번 실행한다.
	public virtual void onyesclick() {
		// Copied before onclose clears grunfun, so the action still runs once and can open the
		// popup again with a new action that is not wiped.
		System.Action runfun = grunfun;
		onclose();
		if(runfun != null)
			runfun();
	}

	public virtual void onclose() {
		grunfun = null;
		gameObject.SetActive(false);
	}
}
