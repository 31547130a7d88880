using UnityEngine;

/// <summary>
/// Both methods are empty; attaching this changes nothing.
/// </summary>
[System.Serializable]
public class Test : MonoBehaviour
{
	
	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame	
	public virtual void  Update (){
	
	}
}
