/*
 * Bridges a Moga controller to this GameObject's scripts. Start finds the scene object named
 * MogaControllerManager, registers the controller and copies its player-one A, B, X and Y key
 * codes. Update then forwards button presses and stick movement through SendMessage. If the object
 * or its component is missing, nothing is sent.
 */
using UnityEngine;

public class HerhangiMogaToWW : MonoBehaviour {
	KeyCode aButtonKeyCode;
	KeyCode bButtonKeyCode;
	KeyCode xButtonKeyCode;
	KeyCode yButtonKeyCode;

	GameObject mogaManagerObject;
	Moga_ControllerManager mogaManagerScript;
	/// <summary>
	/// Set only after the lookup and registration succeed; Update does nothing while it is false.
	/// </summary>
	bool mogaFound;

	// Use this for initialization
	void Start () {
		mogaManagerObject = GameObject.Find("MogaControllerManager");
		if(mogaManagerObject != null)
		{
			mogaManagerScript = mogaManagerObject.GetComponent<Moga_ControllerManager>();
			if(mogaManagerScript != null)
			{
				Moga_Input.RegisterMogaController();
				aButtonKeyCode = mogaManagerScript.p1ButtonA;
				bButtonKeyCode = mogaManagerScript.p1ButtonB;
				xButtonKeyCode = mogaManagerScript.p1ButtonX;
				yButtonKeyCode = mogaManagerScript.p1ButtonY;
				mogaFound = true;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(mogaFound)
		{
			// Because of the else-if chain, at most one button message is sent per frame, checked
			// in the order A, B, X, Y.
			if(Moga_Input.GetKeyDown(aButtonKeyCode))
				this.transform.SendMessage("AButtonPressed", SendMessageOptions.DontRequireReceiver);
			else if(Moga_Input.GetKeyDown(bButtonKeyCode))
				this.transform.SendMessage("BButtonPressed", SendMessageOptions.DontRequireReceiver);
			else if(Moga_Input.GetKeyDown(xButtonKeyCode))
				this.transform.SendMessage("XButtonPressed", SendMessageOptions.DontRequireReceiver);
			else if(Moga_Input.GetKeyDown(yButtonKeyCode))
				this.transform.SendMessage("YButtonPressed", SendMessageOptions.DontRequireReceiver);

			Vector3 mogaMovement = Vector3.zero;
			mogaMovement.x = Moga_Input.GetAxis("Horizontal");
			// Invert Y/Z for 3D control
			mogaMovement.y = -Moga_Input.GetAxis("Vertical");
			// The same negated Vertical value goes into both y and z, so an axis reading of 0.5
			// gives y = z = -0.5.
			mogaMovement.z = -Moga_Input.GetAxis("Vertical");
			// This is sent every frame, even when the vector is zero, so receivers also see the
			// stick return to rest.
			this.transform.SendMessage("SetMogaMovement",mogaMovement,SendMessageOptions.DontRequireReceiver);
		}
	}
}
