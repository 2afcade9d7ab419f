/*
 * Serializable named set of scene objects with frozen and hidden flags.
 */
using UnityEngine;

[System.Serializable]
public class Group
{
	public string name;
	public GameObject[] objects;
	public bool frozen;
	public bool hidden;
}
