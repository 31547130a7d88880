/*
 * A serializable component with only an empty Main, so it adds no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class showPositionSizeGizmo : MonoBehaviour {
	public void Main () {}
}
