using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
[System.Serializable]
public class Language : MonoBehaviour
{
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
