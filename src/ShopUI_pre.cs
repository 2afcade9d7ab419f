/*
 * An empty component that adds nothing to MonoBehaviour.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShopUI_pre : MonoBehaviour
{
}
