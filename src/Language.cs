using UnityEngine;

[System.Serializable]
public class Language : MonoBehaviour
{
	/// <summary>
	/// Has no behaviour of its own.
	/// </summary>
	public GameObject[] glanggrp;

	// Use this for initialization
	void Start ()
	{	
	}

	// Update is called once per frame
	void Update ()
	{	
	}
}
