/*
 * Per-object settings, a z-order layer and a position override flag.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class WW_ZOrder_posObj : MonoBehaviour{ 
	public WW_ZOrder.Z myLayer = WW_ZOrder.Z.NONE;
	public bool overridePos = false;
}
