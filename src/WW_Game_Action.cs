using UnityEngine;

/// <summary>
/// Base action whose empty perform subclasses override; ItemPickup calls it after pickup.
/// </summary>
public class WW_Game_Action : MonoBehaviour {
	public virtual void Awake() {}
	public virtual void Start() {}
	public virtual void Update() {}

	public virtual void perform () {
	
	}
}
