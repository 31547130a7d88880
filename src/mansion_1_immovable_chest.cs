/*
 * Freezes the chest's rigidbody completely unless the player is in human form. In human form it
 * may move along X and Y but never along Z, and its rotation stays frozen.
 */
using UnityEngine;

[System.Serializable]
public class mansion_1_immovable_chest : MonoBehaviour {
	
	public Rigidbody rigid;
	// Use this for initialization
	public virtual void Start () {
		// Everything is frozen here, so the chest cannot move before the first Update runs.
		rigid.constraints = RigidbodyConstraints.FreezeRotationX
			| RigidbodyConstraints.FreezeRotationY
			| RigidbodyConstraints.FreezeRotationZ
			| RigidbodyConstraints.FreezePositionZ
			| RigidbodyConstraints.FreezePositionX
			| RigidbodyConstraints.FreezePositionY;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// The constraints are reassigned every frame, so a form change takes effect on the next
		// frame.
		if (Player.activeForm != Player.FORM_HUMAN) {
			rigid.constraints = RigidbodyConstraints.FreezeRotationX
			| RigidbodyConstraints.FreezeRotationY
			| RigidbodyConstraints.FreezeRotationZ
			| RigidbodyConstraints.FreezePositionZ
			| RigidbodyConstraints.FreezePositionX
			| RigidbodyConstraints.FreezePositionY;
		}
		else{
			rigid.constraints = RigidbodyConstraints.FreezeRotationX
			| RigidbodyConstraints.FreezeRotationY
			| RigidbodyConstraints.FreezeRotationZ
			| RigidbodyConstraints.FreezePositionZ;
		}
	}
}
