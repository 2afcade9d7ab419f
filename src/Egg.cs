/*
 * A component that only carries its egg's table index string.
 */
using UnityEngine;

public class Egg : MonoBehaviour {
	//table index
	public string eggid;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
