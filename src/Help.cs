using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
[System.Serializable]
public class Help : MonoBehaviour
{
	

	// Use this for initialization
	void Start ()
	{	
	}

	// Update is called once per frame
	void Update ()
	{	
	}
}
