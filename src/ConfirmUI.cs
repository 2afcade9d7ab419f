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
}
